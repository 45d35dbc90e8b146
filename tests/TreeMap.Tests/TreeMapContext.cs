using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor;
using Syncfusion.Blazor.TreeMap;
using Syncfusion.Blazor.TreeMap.Internal;

// The renderer's character-size cache is static and each map's disposal clears it, so maps
// rendered on parallel threads would clear it under one another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TreeMap.Tests
{
    /// <summary>
    /// Hosts the TreeMap the way an interactive page does: the core service registered, and the
    /// browser's answers to the script calls given by bUnit's JS interop.
    /// </summary>
    public abstract class TreeMapContext : BunitContext
    {
        protected TreeMapContext()
        {
            this.Services.AddScoped<SyncfusionService>();
            this.SetRendererInfo(new RendererInfo("Server", true));
            this.JSInterop.Mode = JSRuntimeMode.Loose;
            this.JSInterop.SetupModule("./_content/TreeMap/treemap.js");
            this.JSInterop.Setup<BrowserType>("sfBlazor.Treemap.initialize", _ => true).SetResult(new BrowserType { Width = 600, Height = 450 });
        }

        /// <summary>
        /// The TreeMap a test rendered.
        /// </summary>
        protected static SfTreeMap<Sale> Map(IRenderedComponent<IComponent> cut) => cut.FindComponent<SfTreeMap<Sale>>().Instance;

        /// <summary>
        /// The id of the shape of the item labelled <paramref name="label"/>, as the script sends it.
        /// </summary>
        protected static string ShapeId(IRenderedComponent<IComponent> cut, string label) =>
            cut.FindAll("g[id*='_Item_Index_'][id$='_Group']").First(g => g.GetAttribute("aria-label") == label).QuerySelector("path")!.Id!;

        /// <summary>
        /// The bounds (x, y, width, height) of an SVG path made of M/L commands.
        /// </summary>
        protected static (double X, double Y, double Width, double Height) Bounds(string path)
        {
            var numbers = path.Split(new[] { ' ', 'M', 'L', 'Z', 'z', ',' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToList();
            var xs = numbers.Where((_, i) => i % 2 == 0).ToList();
            var ys = numbers.Where((_, i) => i % 2 == 1).ToList();
            return (xs.Min(), ys.Min(), xs.Max() - xs.Min(), ys.Max() - ys.Min());
        }
    }

    /// <summary>
    /// A sales record.
    /// </summary>
    public class Sale
    {
        public string Continent { get; set; } = string.Empty;

        public string Country { get; set; } = string.Empty;

        public string Product { get; set; } = string.Empty;

        public double Amount { get; set; }

        public double Growth { get; set; }

        public static List<Sale> Records() => new List<Sale>
        {
            new Sale { Continent = "Europe", Country = "France", Product = "Cheese", Amount = 40, Growth = 2 },
            new Sale { Continent = "Europe", Country = "France", Product = "Wine", Amount = 20, Growth = 5 },
            new Sale { Continent = "Europe", Country = "Spain", Product = "Olives", Amount = 30, Growth = 8 },
            new Sale { Continent = "Asia", Country = "Japan", Product = "Tea", Amount = 60, Growth = 12 },
            new Sale { Continent = "Asia", Country = "Japan", Product = "Rice", Amount = 30, Growth = 1 },
            new Sale { Continent = "Asia", Country = "India", Product = "Spices", Amount = 20, Growth = 15 },
        };
    }
}
