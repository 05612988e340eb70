namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies the paper source.
    /// </summary>
    /// <remarks>This type is like native <see cref="System.Drawing.Printing.PaperSource"/>.</remarks>
    public sealed class PaperSource
    {
        private int _rawKind;
        private string _sourceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class.
        /// </summary>
        public PaperSource()
        {
            // A new source starts as Custom, with an empty name rather than null.
            this.RawKind = (int)PaperSourceKind.Custom;
            this.SourceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class.
        /// </summary>
        public PaperSource(PaperSourceKind kind, string name)
        {
            // The kind is stored as its raw integer. The name is stored as given, with no null
            // check.
            this.RawKind = (int)kind;
            this.SourceName = name;
        }

        /// <summary>
        /// Gets or sets value that represents the paper source.
        /// </summary>
        public PaperSourceKind Kind
        {
            // RawKind values up to 255 are cast to the enum as they are. Larger values report
            // Custom, while RawKind itself keeps the exact number.
            get => this.RawKind > byte.MaxValue ? PaperSourceKind.Custom : (PaperSourceKind)this.RawKind;
            // Setting Kind overwrites RawKind, so any custom raw number stored before is lost.
            set => this.RawKind = (int)value;
        }

        /// <summary>
        /// Gets or sets an integer value that represents the paper source. This can be either
        /// one of the System.Drawing.Printing.PaperSourceKind values, or it can be a value
        /// greater than System.Drawing.Printing.PaperSourceKind.Custom that indicates a custom
        /// paper source.
        /// </summary>
        public int RawKind
        {
            // RawKind is the only stored value and Kind is derived from it. Both conversions copy
            // RawKind, so raw numbers above 255 survive a round trip to the native type and back.
            get => this._rawKind;
            set => this._rawKind = value;
        }

        /// <summary>
        /// Gets or sets the name of the paper source.
        /// </summary>
        public string SourceName
        {
            get => this._sourceName;
            set => this._sourceName = value;
        }

        /// <summary>
        /// Returns a string that contains the name of the paper source.
        /// </summary>
        public override string ToString() => string.Format(StringTable3.fnyf(-1480161485), (object)this.SourceName, (object)this.Kind);
    }

    /// <summary>
    /// Extensions for <see cref="System.Drawing.Printing.PaperSource"/>.
    /// </summary>
    public static class PaperSourceExtensions
    {
        /// <summary>
        /// Converts <see cref="PaperSource"/> to native <see cref="System.Drawing.Printing.PaperSource"/>.
        /// </summary>
        /// <param name="paperSource"><see cref="PaperSource"/>.</param>
        /// <returns>Native <see cref="System.Drawing.Printing.PaperSource"/>.</returns>
        public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource) => new System.Drawing.Printing.PaperSource()
        {
            RawKind = paperSource.RawKind,
            SourceName = paperSource.SourceName
        };

        /// <summary>
        /// Converts native <see cref="System.Drawing.Printing.PaperSource"/> to <see cref="PaperSource"/>.
        /// </summary>
        /// <param name="nativeSource">Native <see cref="System.Drawing.Printing.PaperSource"/>.</param>
        /// <returns><see cref="PaperSource"/>.</returns>
        public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource) => new PaperSource()
        {
            RawKind = nativeSource.RawKind,
            SourceName = nativeSource.SourceName
        };
    }
}
