using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Shared;
using Syncfusion.Blazor.TreeMap;
using Syncfusion.Blazor.TreeMap.Internal;
using Syncfusion.Blazor.Internal;

#nullable restore

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Imports the generated properties and methods of the component.
    /// </summary>
    public class _Imports : ComponentBase
    {
        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
