using System;
using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents object with various TeX processing settings.
    /// </summary>
    public class TeXLoadOptions : LoadOptions
    {
        private string jobName;
        //Contains settings or all TeX processing.
        private readonly Document7 objContext;

        //Contains settings related to files.
        private TypesetFileSysSourceProvider fileSysSourceProvider;
        private FileSystemOutputDirectory fileSystemOutputDirectory;
        private TypesetFileSysSourceProvider requiredFileSysSourceProvider;

        private bool showTerminalOutput;

        private TeXLoadResult loadResult;

        private SizeF fragmentSize;

        /// <summary>
        /// Create new instance of <see cref="TeXLoadOptions"/>.
        /// </summary>
        public TeXLoadOptions()
        {
            LoadFormat = DraneZo.LoadFormat.TEX;
            // Repeat, SubsetFonts, DateTime, NoLigatures and RasterizeFormulas have no fields of
            // their own. They read and write this context object.
            objContext = Document7.GetInstance(ScopeState.CreateCurrent());
            objContext.SetOutputMode(OutputKind.Pdf);
            objContext.SetPushFromFinalStream(true);
            objContext.SetOutputDevice(new FlagHolder5());
        }

        internal void SetLoadResult(LoadedResult status)
        {
            // Maps the engine status onto the public result. Any value not listed becomes
            // InvalidResult. Before this runs, GetLoadResult returns the enum's default value.
            switch (status)
            {
                case LoadedResult.OK:
                    loadResult = TeXLoadResult.Spotless;
                    break;
                case LoadedResult.ErrorMessageIssued:
                    loadResult = TeXLoadResult.ErrorMessageIssued;
                    break;
                case LoadedResult.WarningMessageIssued:
                    loadResult = TeXLoadResult.WarningIssued;
                    break;
                case LoadedResult.FatalError:
                    loadResult = TeXLoadResult.FatalErrorStop;
                    break;
                default:
                    loadResult = TeXLoadResult.InvalidResult;
                    break;
            }
        }

        internal Document7 GetTeXOptions()
        {
            return objContext;
        }

        /// <summary>
        /// Specifies jobName.
        /// </summary>
        public string JobName
        {
            get { return jobName; }
            set { jobName = value; }
        }

        /// <summary>
        /// The main directory where TeX processing gets input TeX files, fonts and all other.
        /// </summary>
        public ITeXInputDirectory InputDirectory
        {
            get
            {
                // This is null only if the property was never assigned. Assigning null still
                // creates a provider, so the getter then returns whatever that provider reports.
                if (this.fileSysSourceProvider == null) return null;
                return this.fileSysSourceProvider.GetTeXDirectory();
            }

            set
            {
                // Each assignment wraps the value in a new provider and drops the previous one
                // without disposing it.
                this.fileSysSourceProvider = new TypesetFileSysSourceProvider(value);
            }
        }

        /// <summary>
        /// Null until InputDirectory has been assigned.
        /// </summary>
        internal IStreamOpener GetInputDirectory()
        {
            return this.fileSysSourceProvider;
        }

        /// <summary>
        /// The main directory where TeX processing puts output files.
        /// </summary>
        public ITeXOutputDirectory OutputDirectory
        {
            get
            {
                if (this.fileSystemOutputDirectory == null) return null;
                return this.fileSystemOutputDirectory.GetTeXDirectory();
            }

            set
            {
                // Each assignment replaces the previous output wrapper.
                this.fileSystemOutputDirectory = new FileSystemOutputDirectory(value);
            }
        }

        /// <summary>
        /// Null until OutputDirectory has been assigned.
        /// </summary>
        internal ArchiveBase GetOutputDirectory()
        {
            return this.fileSystemOutputDirectory;
        }

        /// <summary>
        /// The additional source directory where TeX processing gets input TeX files, fonts and all other.
        /// </summary>
        public ITeXInputDirectory RequiredInputDirectory
        {
            get
            {
                if (this.requiredFileSysSourceProvider == null) return null;
                return this.requiredFileSysSourceProvider.GetTeXDirectory();
            }

            set
            {
                // Same wrapping rule as InputDirectory. A null assignment still yields a non-null
                // provider.
                this.requiredFileSysSourceProvider = new TypesetFileSysSourceProvider(value);
            }
        }

        internal IStreamOpener GetRequiredInputDirectory()
        {
            return this.requiredFileSysSourceProvider;
        }

        /// <summary>
        /// Indicates if the output should repeat each time when the document is redrawn.
        /// </summary>
        public bool Repeat
        {
            get { return objContext.IsRepeatable(); }
            set { objContext.SetRepeatable(value); }
        }

        /// <summary>
        /// Gets or sets subsetting of embedded TrueType fonts. In subsetting mode only necessary glyphs are embedded into a document.
        /// </summary>
        public bool SubsetFonts
        {
            get { return objContext.GetStructureParameters().IsEmbeddingSubset(); }
            set { objContext.GetStructureParameters().SetEmbeddingSubset(value); }
        }

        /// <summary>
        /// Indicates whether a terminal output will be printed on the screen.
        /// </summary>
        public bool ShowTerminalOutput
        {
            // Only stored here; this class never reads it.
            get { return showTerminalOutput; }
            set { showTerminalOutput = value; }
        }

        /// <summary>
        /// The date and time when TeX processing is taking place.
        /// </summary>
        public DateTime DateTime
        {
            get { return objContext.GetDateTime(); }
            set { objContext.SetDateTime(value); }
        }

        /// <summary>
        /// Indicates whether ligatures ff, fi, ffl, fl, "ft", and "st", should be denied in TeX processing and embedding fonts.
        /// </summary>
        public bool NoLigatures
        {
            get { return objContext.GetNoLigatures(); }
            set { objContext.SetNoLigatures(value); }
        }

        /// <summary>
        /// Indicates whether a formulae should be rasterize in output PDF on loading a TeX file.
        /// </summary>
        public bool RasterizeFormulas
        {
            get { return objContext.GetStructureParameters().GetRasterization(); }
            set { objContext.GetStructureParameters().SetRasterization(value); }
        }

        /// <summary>
        /// Zero width and height until TeXFragment.Format sets the target page size.
        /// </summary>
        internal SizeF GetPageSize()
        {
            return fragmentSize;
        }

        internal void SetPageSize(SizeF sizeF)
        {
            fragmentSize = sizeF;
        }

        /// <summary>
        /// Gets the result of TeXing.
        /// </summary>
        /// <returns>The result of TeXing.</returns>
        public TeXLoadResult GetLoadResult()
        {
            return loadResult;
        }

    }
}
