// Stand-in for the core library's service shared by the components of a circuit.
namespace Syncfusion.Blazor
{
    /// <summary>
    /// State and options shared by the components of a circuit; register it as a scoped service.
    /// </summary>
    public class SyncfusionService
    {
        /// <summary>
        /// Gets or sets the number of components rendered.
        /// </summary>
        public int ComponentCount { get; set; }

        /// <summary>
        /// Gets or sets whether the module initializer was rendered.
        /// </summary>
        public bool IsModuleInitComponentInitialized { get; set; }

        /// <summary>
        /// Gets the global options.
        /// </summary>
#pragma warning disable SA1300, IDE1006 // the components read it by this name
        public GlobalOptions options { get; } = new GlobalOptions();
#pragma warning restore SA1300, IDE1006
    }

    /// <summary>
    /// Options that apply to every component.
    /// </summary>
    public class GlobalOptions
    {
        /// <summary>
        /// Gets or sets whether the components render right to left.
        /// </summary>
        public bool EnableRtl { get; set; }
    }
}
