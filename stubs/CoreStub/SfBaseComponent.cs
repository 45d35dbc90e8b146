// Stand-in for the core library's component base, written from the TreeMap's calls to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor
{
    /// <summary>
    /// Base of the components: injected services, script loading and JS interop.
    /// </summary>
    public abstract class SfBaseComponent : OwningComponentBase
    {
        private readonly Dictionary<string, INotifyCollectionChanged> observables = new Dictionary<string, INotifyCollectionChanged>();

        private DotNetObjectReference<object>? dotnetObjectReference;

        /// <summary>
        /// Gets or sets the JS runtime of the circuit.
        /// </summary>
        [Inject]
        protected IJSRuntime JSRuntime { get; set; } = default!;

        /// <summary>
        /// Gets or sets the service shared by the components of a circuit.
        /// </summary>
        [Inject]
        protected SyncfusionService SyncfusionService { get; set; } = default!;

        /// <summary>
        /// Gets or sets the script module the component needs.
        /// </summary>
        internal SfScriptModules ScriptModules { get; set; }

        /// <summary>
        /// Gets the reference the scripts call the component through.
        /// </summary>
        internal DotNetObjectReference<object> DotnetObjectReference => this.dotnetObjectReference ??= DotNetObjectReference.Create<object>(this);

        /// <summary>
        /// Tells whether the component renders without interactivity (no JS exists then).
        /// </summary>
        /// <returns>True when the renderer is not interactive.</returns>
        protected bool IsStaticServerRendering()
        {
            return !this.RendererInfo.IsInteractive;
        }

        /// <summary>
        /// Called once the component's script has been imported.
        /// </summary>
        /// <returns>Task.</returns>
        internal virtual Task OnAfterScriptRendered()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Calls a script function that returns nothing.
        /// </summary>
        /// <param name="methodName">Function name.</param>
        /// <param name="methodParams">Arguments.</param>
        /// <returns>Task.</returns>
        protected async Task InvokeMethod(string methodName, params object?[] methodParams)
        {
            if (!this.IsStaticServerRendering())
            {
                await this.JSRuntime.InvokeVoidAsync(methodName, methodParams);
            }
        }

        /// <summary>
        /// Calls a script function and returns its result.
        /// </summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="methodName">Function name.</param>
        /// <param name="isObjectReturnType">Not sent to the script.</param>
        /// <param name="methodParams">Arguments.</param>
        /// <returns>The result, or default while rendering statically.</returns>
        protected async Task<T> InvokeMethod<T>(string methodName, bool isObjectReturnType, params object?[] methodParams)
        {
            return this.IsStaticServerRendering() ? default! : await this.JSRuntime.InvokeAsync<T>(methodName, methodParams);
        }

        /// <summary>
        /// Subscribes to or unsubscribes from the collection change notifications of a value.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="value">Property value.</param>
        /// <param name="unwire">True to unsubscribe.</param>
        protected void UpdateObservableEvents(string propertyName, IEnumerable? value, bool unwire = false)
        {
            if (this.observables.TryGetValue(propertyName, out INotifyCollectionChanged? previous) && (unwire || !ReferenceEquals(previous, value)))
            {
                previous.CollectionChanged -= this.CollectionChanged;
                this.observables.Remove(propertyName);
            }

            if (!unwire && value is INotifyCollectionChanged observable && !this.observables.ContainsKey(propertyName))
            {
                observable.CollectionChanged += this.CollectionChanged;
                this.observables[propertyName] = observable;
            }
        }

        /// <summary>
        /// Called when an observed collection changes.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="sender">The collection.</param>
        /// <param name="isCollectionChanged">True for a collection change.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnObservableChange(string propertyName, object sender, bool isCollectionChanged = false, NotifyCollectionChangedEventArgs? e = null)
        {
        }

        /// <inheritdoc/>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
            if (firstRender && !this.IsStaticServerRendering())
            {
                // Each module is the script of one component, served from that component's assembly.
                string path = this.ScriptModules switch
                {
                    SfScriptModules.Treemap => "./_content/TreeMap/treemap.js",
                    _ => throw new InvalidOperationException("No script for " + this.ScriptModules),
                };
                await this.JSRuntime.InvokeAsync<IJSObjectReference>("import", path);
                await this.OnAfterScriptRendered();
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                this.dotnetObjectReference?.Dispose();
            }
        }

        private void CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var observed in this.observables)
            {
                if (ReferenceEquals(observed.Value, sender))
                {
                    this.OnObservableChange(observed.Key, sender!, true, e);
                }
            }
        }
    }
}
