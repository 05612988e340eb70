using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Allows to specify how the TeX file will be loaded and what actions must be performed before the loading.
    /// </summary>
    public class TeXLoadOptions : LoadOptions
    {
        private string jobName;
        /// <summary>
        /// Created once and never replaced. Repeat, SubsetFonts, DateTime, NoLigatures and
        /// RasterizeFormulas read and write this object, not fields of this class.
        /// </summary>
        private readonly TeXEngineSettings engineSettings;
        private InputDirectoryAdapter inputDirectory;
        private OutputDirectoryAdapter outputDirectory;
        private InputDirectoryAdapter requiredInputDirectory;
        private bool showTerminalOutput;
        /// <summary>
        /// Keeps its default value until SetLoadResult is called.
        /// </summary>
        private TeXLoadResult loadResult;
        /// <summary>
        /// Each fragment render overwrites it before loading. Until then it is 0 by 0.
        /// </summary>
        private SizeF pageSize;

        /// <summary>
        /// Creates a new instance of the TeXLoadOptions class.
        /// </summary>
        public TeXLoadOptions()
        {
            // Every new instance starts with minimal logging, non-interactive mode and its own
            // message handler.
            this.loadFormat = LoadFormat.TEX;
            this.engineSettings = TeXEngineSettings.Create(TeXEngineDefaults.GetInstance());
            this.engineSettings.SetLogLevel(LogLevel.Minimal);
            this.engineSettings.SetNonInteractive(true);
            this.engineSettings.SetMessageHandler(new TeXMessageHandler());
        }

        /// <summary>
        /// Known codes map one to one. Any other code, including codes added later, becomes
        /// InvalidResult.
        /// </summary>
        internal void SetLoadResult(TeXResultCode resultCode)
        {
            switch (resultCode)
            {
                case TeXResultCode.Spotless:
                    loadResult = TeXLoadResult.Spotless;
                    return;
                case TeXResultCode.ErrorMessageIssued:
                    loadResult = TeXLoadResult.ErrorMessageIssued;
                    return;
                case TeXResultCode.WarningIssued:
                    loadResult = TeXLoadResult.WarningIssued;
                    return;
                case TeXResultCode.FatalErrorStop:
                    loadResult = TeXLoadResult.FatalErrorStop;
                    return;
                default:
                    loadResult = TeXLoadResult.InvalidResult;
                    return;
            }
        }

        internal TeXEngineSettings GetEngineSettings()
        {
            return this.engineSettings;
        }

        /// <summary>
        /// The jobname parameter.
        /// </summary>
        public string JobName
        {
            get { return this.jobName; }
            set { this.jobName = value; }
        }

        /// <summary>
        /// Gets or sets an optional directory for input file reading while TeX file processing.
        /// </summary>
        public ITeXInputDirectory InputDirectory
        {
            // Returns the wrapped directory, not the adapter, or null if the property was never
            // set.
            get { return this.inputDirectory != null ? this.inputDirectory.GetDirectory() : null; }
            // Assigning null still stores an adapter. The internal adapter getter then returns
            // non-null, and this getter returns whatever the adapter gives back for null.
            set { this.inputDirectory = new InputDirectoryAdapter(value); }
        }

        internal IResourceLoader GetInputDirectoryAdapter()
        {
            // Returns the adapter itself as a loader, or null if InputDirectory was never set.
            return this.inputDirectory;
        }

        /// <summary>
        /// Gets or sets an optional directory for final PDF output files and file output while TeX file processing.
        /// </summary>
        public ITeXOutputDirectory OutputDirectory
        {
            get { return this.outputDirectory != null ? this.outputDirectory.GetDirectory() : null; }
            set { this.outputDirectory = new OutputDirectoryAdapter(value); }
        }

        internal IElementSource GetOutputDirectoryAdapter()
        {
            // Returns the adapter, or null if OutputDirectory was never set.
            return this.outputDirectory;
        }

        /// <summary>
        /// Gets or sets an optional directory for required input file reading while TeX file processing.
        /// </summary>
        public ITeXInputDirectory RequiredInputDirectory
        {
            get { return this.requiredInputDirectory != null ? this.requiredInputDirectory.GetDirectory() : null; }
            set { this.requiredInputDirectory = new InputDirectoryAdapter(value); }
        }

        internal IResourceLoader GetRequiredInputDirectoryAdapter()
        {
            return this.requiredInputDirectory;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the processing is repeated.
        /// </summary>
        public bool Repeat
        {
            // The value lives in the engine settings, so it persists with them and is not stored
            // on this object.
            get { return this.engineSettings.GetRepeat(); }
            set { this.engineSettings.SetRepeat(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fonts are subset.
        /// </summary>
        public bool SubsetFonts
        {
            get { return this.engineSettings.GetFontSettings().GetSubsetFonts(); }
            set { this.engineSettings.GetFontSettings().SetSubsetFonts(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the terminal output is shown.
        /// </summary>
        public bool ShowTerminalOutput
        {
            get { return this.showTerminalOutput; }
            set { this.showTerminalOutput = value; }
        }

        /// <summary>
        /// Gets or sets the date and time used while processing.
        /// </summary>
        public System.DateTime DateTime
        {
            get { return this.engineSettings.GetDateTime(); }
            set { this.engineSettings.SetDateTime(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ligatures are disabled.
        /// </summary>
        public bool NoLigatures
        {
            get { return this.engineSettings.GetNoLigatures(); }
            set { this.engineSettings.SetNoLigatures(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether formulas are rasterized.
        /// </summary>
        public bool RasterizeFormulas
        {
            get { return this.engineSettings.GetFontSettings().GetRasterizeFormulas(); }
            set { this.engineSettings.GetFontSettings().SetRasterizeFormulas(value); }
        }

        internal SizeF GetPageSize()
        {
            return this.pageSize;
        }

        internal void SetPageSize(SizeF size)
        {
            this.pageSize = size;
        }

        /// <summary>
        /// Returns the result of the TeX file loading.
        /// </summary>
        /// <returns>The result of the TeX file loading.</returns>
        public TeXLoadResult GetLoadResult()
        {
            return this.loadResult;
        }
    }
}
