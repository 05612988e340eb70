using System;
using System.Drawing;


namespace DraneZo
{
    /// <summary>
    /// Represents LaTeX options
    /// </summary>
    public class TeXLoadOptions : LoadOptions
    {
        /// <summary>
        /// Null by default; the JobName documentation says the source file name without extension
        /// is used then.
        /// </summary>
        private string jobName;


        private readonly ContextSettings engine;


        private TeXInputSource inputDirectory;


        private DirectoryAdapter outputDirectory;


        private TeXInputSource requiredInputDirectory;


        private bool showTerminalOutput;


        private TeXLoadResult loadResult;


        private SizeF pageSize;


        /// <summary>
        /// Constructor
        /// </summary>
        public TeXLoadOptions()
        {
            loadFormat = DraneZo.LoadFormat.TEX;

            // The engine is made once per options object and is readonly; Repeat, SubsetFonts,
            // DateTime, NoLigatures and RasterizeFormulas all read and write it, so options are
            // shared state, not copies.
            engine = ContextSettings.CreateDefault(ResourceContext2.CreateFromDefaultSource());
            engine.SetMode(StoreMode.Embedded);
            engine.SetIsEnabled(true);
            engine.SetRenderer(new BoolState());
        }

        internal void SetLoadResult(ExecutionResult result)
        {
            // Maps the engine result onto the public load result. Values not listed become
            // InvalidResult, so adding a new engine result still needs a case here.
            switch (result)
            {
                case ExecutionResult.Success:
                    loadResult = TeXLoadResult.Spotless;
                    break;

                case ExecutionResult.Error:
                    loadResult = TeXLoadResult.ErrorMessageIssued;
                    break;

                case ExecutionResult.Warning:
                    loadResult = TeXLoadResult.WarningIssued;
                    break;

                case ExecutionResult.FatalError:
                    loadResult = TeXLoadResult.FatalErrorStop;
                    break;

                default:
                    loadResult = TeXLoadResult.InvalidResult;
                    break;
            }
        }
        internal ContextSettings GetEngine()
        {
            return engine;
        }


        /// <summary>
        /// Specifies the job name of LaTeX run.
        /// If it is specified, then it is used for .pre .dvi .log and other file names derivation.
        /// By default it is the file name of LaTeX source file without extension.
        /// </summary>
        public string JobName
        {
            get { return jobName; }
            set { jobName = value; }
        }


        /// <summary>
        /// Gets or sets input directory. Default value is null
        /// </summary>
        public ITeXInputDirectory InputDirectory
        {
            get { return inputDirectory?.GetInputDirectory(); }
            // Every set wraps the value in a new source, null included, so the field is no longer
            // null after any assignment, and the getter gives back the wrapped directory.
            set { inputDirectory = new TeXInputSource(value); }
        }
        /// <summary>
        /// Gives the wrapper, not the user's directory, and is null only when the property was
        /// never set.
        /// </summary>
        internal IConnectionFactory GetInputAdapter()
        {
            return inputDirectory;
        }


        /// <summary>
        /// Gets or sets output directory. Default value is null
        /// </summary>
        public ITeXOutputDirectory OutputDirectory
        {
            get { return outputDirectory?.OutputDirectory(); }
            // Same wrapping rule as InputDirectory: any assignment replaces the adapter.
            set { outputDirectory = new DirectoryAdapter(value); }
        }
        internal IResourceSource3 GetOutputAdapter()
        {
            return outputDirectory;
        }


        /// <summary>
        /// Gets or sets required input directory. Default value is null
        /// </summary>
        public ITeXInputDirectory RequiredInputDirectory
        {
            get { return requiredInputDirectory?.GetInputDirectory(); }
            set { requiredInputDirectory = new TeXInputSource(value); }
        }
        internal IConnectionFactory GetRequiredInputAdapter()
        {
            return requiredInputDirectory;
        }


        /// <summary>
        /// Controls whether repeated run is required.
        /// </summary>
        public bool Repeat
        {
            // Repeat is stored as the engine's lock flag; there is no separate field.
            get { return engine.GetIsLocked(); }
            set { engine.SetIsLocked(value); }
        }


        /// <summary>
        /// Sets whether load result should contains subsetted fonts or not.
        /// True by default.
        /// </summary>
        public bool SubsetFonts
        {
            get { return engine.GetRenderer().GetSubsetFonts(); }
            set { engine.GetRenderer().SetSubsetFonts(value); }
        }


        /// <summary>
        /// Show terminal output and log-file content for debug purposes.
        /// </summary>
        public bool ShowTerminalOutput
        {
            get { return showTerminalOutput; }
            set { showTerminalOutput = value; }
        }


        /// <summary>
        /// Determines whether to use date and time for file naming or not.
        /// </summary>
        public DateTime DateTime
        {
            get { return engine.GetLastUpdated(); }
            set { engine.SetLastUpdated(value); }
        }


        /// <summary>
        /// Controls whether to disable ligatures transformation for text or not.
        /// </summary>
        public bool NoLigatures
        {
            get { return engine.GetIsDirty(); }
            set { engine.SetIsDirty(value); }
        }


        /// <summary>
        /// Controls whether to disable converting formulas to vector graphics.
        /// </summary>
        public bool RasterizeFormulas
        {
            get { return engine.GetRenderer().GetRasterizeFormulas(); }
            set { engine.GetRenderer().SetRasterizeFormulas(value); }
        }
        /// <summary>
        /// Set by TeXFragment before each draw from the available width and clip height; stays an
        /// empty size until then.
        /// </summary>
        internal SizeF GetPageSize()
        {
            return pageSize;
        }


        internal void SetPageSize(SizeF size)
        {
            pageSize = size;
        }


        /// <summary>
        /// Gets load result.
        /// </summary>
        public TeXLoadResult GetLoadResult()
        {
            // Returns the default enum value until SetLoadResult has been called.
            return loadResult;
        }
    }
}
