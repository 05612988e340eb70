using System;
using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Load options that used for the TeX and LaTeX document processing.
    /// </summary>
    public class TeXLoadOptions : LoadOptions
    {
        private string jobName;
        /// <summary>
        /// The engine is created once per options instance. Repeat, SubsetFonts, DateTime,
        /// NoLigatures and RasterizeFormulas read and write straight through to it, so they share
        /// state with any holder of GetEngine's result.
        /// </summary>
        private readonly TexEngine texCompileOptions;
        private InputDirectoryWrapper inputDirectory;
        private OutputDirectoryWrapper outputDirectory;
        private InputDirectoryWrapper requiredInputDirectory;
        private bool showTerminalOutput = false;
        /// <summary>
        /// This holds the zero value of TeXLoadResult until SetLoadResult runs.
        /// </summary>
        private TeXLoadResult loadResult;
        private SizeF pageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TeXLoadOptions"/> class.
        /// </summary>
        public TeXLoadOptions()
        {
            this.LoadFormat = LoadFormat.TEX;
            this.texCompileOptions = TexEngine.Create(TexConfig.GetVersion());

            // These settings apply to every new instance, including the default options a
            // TeXFragment creates when none are attached.
            this.texCompileOptions.SetEnableMoreprimitives(EngineMode.Enabled);
            this.texCompileOptions.SetGenerateUnencryptedOutput(true);
            this.texCompileOptions.SetFontFactory(new FontCache());
        }

        internal void SetLoadResult(LoadStatusCode res)
        {
            // Every LoadStatusCode value not listed here maps to InvalidResult.
            switch (res)
            {
                case LoadStatusCode.Spotless:
                    this.loadResult = TeXLoadResult.Spotless;
                    return;
                case LoadStatusCode.ErrorMessageIssued:
                    this.loadResult = TeXLoadResult.ErrorMessageIssued;
                    return;
                case LoadStatusCode.WarningIssued:
                    this.loadResult = TeXLoadResult.WarningIssued;
                    return;
                case LoadStatusCode.FatalErrorStop:
                    this.loadResult = TeXLoadResult.FatalErrorStop;
                    return;
                default:
                    this.loadResult = TeXLoadResult.InvalidResult;
                    return;
            }
        }

        internal TexEngine GetEngine()
        {
            return this.texCompileOptions;
        }

        public string JobName
        {
            get
            {
                return this.jobName;
            }
            set
            {
                this.jobName = value;
            }
        }

        /// <summary>
        /// Specify the TeXFileSystemInputDirectory to read files of the kpse source
        /// </summary>
        public ITeXInputDirectory InputDirectory
        {
            get
            {
                // The result is null only until the setter first runs. The setter always builds a
                // wrapper, even for a null value, and from then on the getter returns what the
                // wrapper reports.
                if (this.inputDirectory == null)
                {
                    return null;
                }

                return this.inputDirectory.GetUnderlyingDirectory();
            }
            set
            {
                // Each assignment replaces the wrapper. The previous wrapper is not disposed here.
                this.inputDirectory = new InputDirectoryWrapper(value);
            }
        }

        /// <summary>
        /// Internal callers get the wrapper, while the public property returns the wrapped
        /// directory.
        /// </summary>
        internal IStreamOpener GetInputDirectoryWrapper()
        {
            return this.inputDirectory;
        }

        /// <summary>
        /// Specify the TeXFileSystemOutputDirectory to write files of the kpse source
        /// </summary>
        public ITeXOutputDirectory OutputDirectory
        {
            get
            {
                if (this.outputDirectory == null)
                {
                    return null;
                }

                return this.outputDirectory.GetUnderlyingDirectory();
            }
            set
            {
                // As with InputDirectory, each assignment builds a new wrapper and drops the old
                // one.
                this.outputDirectory = new OutputDirectoryWrapper(value);
            }
        }

        internal IDocumentSource GetOutputDirectoryWrapper()
        {
            return this.outputDirectory;
        }

        /// <summary>
        /// Specify the directory to get source files used to compile it.
        /// All files have to be in this directory exactly in their relative paths.
        /// </summary>
        public ITeXInputDirectory RequiredInputDirectory
        {
            get
            {
                if (this.requiredInputDirectory == null)
                {
                    return null;
                }

                return this.requiredInputDirectory.GetUnderlyingDirectory();
            }
            set
            {
                // Each assignment builds a new wrapper and drops the old one, as with
                // InputDirectory.
                this.requiredInputDirectory = new InputDirectoryWrapper(value);
            }
        }

        internal IStreamOpener GetRequiredInputWrapper()
        {
            return this.requiredInputDirectory;
        }

        /// <summary>
        /// Determines whether the TeX engine will try to repeat the last compilation.
        /// This is required for LaTeX.
        /// </summary>
        public bool Repeat
        {
            get
            {
                return this.texCompileOptions.IsRepeat();
            }
            set
            {
                this.texCompileOptions.SetRepeat(value);
            }
        }

        /// <summary>
        /// Determines whether the TeX engine will try to subset fonts created from Type1 sources
        /// while TeX processing.
        /// </summary>
        public bool SubsetFonts
        {
            get
            {
                // SubsetFonts and RasterizeFormulas live on the engine's font manager, not on this
                // object.
                return this.texCompileOptions.GetTexFontManager().IsSubsetFonts();
            }
            set
            {
                this.texCompileOptions.GetTexFontManager().SetSubsetFonts(value);
            }
        }

        /// <summary>
        /// Specifies whether to show the output of the TeX run during loading.
        /// </summary>
        public bool ShowTerminalOutput
        {
            get
            {
                return this.showTerminalOutput;
            }
            set
            {
                this.showTerminalOutput = value;
            }
        }

        /// <summary>
        /// Sets the time at the beginning of a TeX run
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return this.texCompileOptions.GetDatetime();
            }
            set
            {
                this.texCompileOptions.SetDatetime(value);
            }
        }

        /// <summary>
        /// Controls the conversion ligatures from TeX source into the ps/pdf files in text-mode output.
        /// </summary>
        public bool NoLigatures
        {
            get
            {
                return this.texCompileOptions.IsIgnoreLigatures();
            } 
            set
            {
                this.texCompileOptions.SetIgnoreLigatures(value);
            }
        }

        /// <summary>
        /// Controls the way bitmap formulas are produced.
        /// </summary>
        public bool RasterizeFormulas
        {
            get
            {
                return this.texCompileOptions.GetTexFontManager().IsForceDrawBitMapOnly();
            }
            set
            {
                this.texCompileOptions.GetTexFontManager().SetForceDrawBitMapOnly(value);
            }
        }

        internal SizeF GetPageSize()
        {
            return this.pageSize;
        }

        /// <summary>
        /// TeXFragment calls this on every render, overwriting any earlier size.
        /// </summary>
        internal void SetPageSize(SizeF size)
        {
            this.pageSize = size;
        }

        /// <summary>
        /// Gets the LaTeX process load result.
        /// </summary>
        /// <returns><see cref="TeXLoadResult"/></returns>
        public TeXLoadResult GetLoadResult()
        {
            return this.loadResult;
        }
    }
}
