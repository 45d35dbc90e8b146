using System;
using System.ComponentModel;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.TreeMap.Internal;
namespace Syncfusion.Blazor.TreeMap
{
#pragma warning disable CA1027 // Is an Obsolete class
    /// <summary>
    /// Deprecated MouseMoveEventArgs class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This class is deprecated and will no longer be used.")]
    public class MouseMoveEventArgs : BaseEventArgs
    {        
    }
#pragma warning restore CA1027 // Is an Obsolete class
}
