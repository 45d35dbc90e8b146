// Stand-in for the core library's shared helpers, written from the TreeMap's calls to them.
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Internal
{
    /// <summary>
    /// Helpers shared by the components.
    /// </summary>
    public static class SfBaseUtils
    {
        /// <summary>
        /// Makes a unique element id; it holds no "_", since element ids are split on "_".
        /// </summary>
        /// <param name="prefix">Start of the id.</param>
        /// <returns>The id.</returns>
        public static string GenerateID(string prefix)
        {
            return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// Compares two values; arrays and other sequences are equal when their items are.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="oldValue">One value.</param>
        /// <param name="newValue">The other value.</param>
        /// <returns>True when equal.</returns>
        public static bool Equals<T>(T oldValue, T newValue)
        {
            if (object.Equals(oldValue, newValue))
            {
                return true;
            }

            return oldValue is IEnumerable oldItems && newValue is IEnumerable newItems && oldValue is not string
                && oldItems.Cast<object>().SequenceEqual(newItems.Cast<object>());
        }

        /// <summary>
        /// Invokes an event callback, which may be null.
        /// </summary>
        /// <typeparam name="T">Argument type.</typeparam>
        /// <param name="eventCallback">An <see cref="EventCallback{T}"/> or null.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>Task.</returns>
        public static async Task InvokeEvent<T>(object? eventCallback, T args)
        {
            if (eventCallback is EventCallback<T> callback && callback.HasDelegate)
            {
                await callback.InvokeAsync(args);
            }
        }
    }

    /// <summary>
    /// The scripts of the components.
    /// </summary>
    public enum SfScriptModules
    {
        /// <summary>No script.</summary>
        None,

        /// <summary>The TreeMap's script.</summary>
        Treemap,
    }

    /// <summary>
    /// Marks where the components' module initializer goes; it renders nothing.
    /// </summary>
    public class ModuleInitComponent : ComponentBase
    {
    }
}

// The TreeMap imports these two namespaces but uses nothing from them; a namespace exists only
// through a type, so each holds one empty one.
namespace Syncfusion.Blazor.Internal.Enum
{
    internal static class NamespaceMarker
    {
    }
}

namespace Syncfusion.Blazor.Shared
{
    internal static class NamespaceMarker
    {
    }
}
