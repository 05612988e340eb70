namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies the paper source, such as a printer's paper tray or feeder.
    /// </summary>
    public sealed class PaperSource
    {
        /// <summary>
        /// Holds the number passed to or read from the native paper source; Kind is derived from it
        /// rather than stored separately.
        /// </summary>
        private int rawKind;
        private string sourceName;

        /// <summary>
        /// Parameterless constructor is needed for deserialization.
        /// </summary>
        public PaperSource()
        {
            // 0x101 is 257, above byte.MaxValue (255), so a default instance reports Kind as
            // Custom.
            RawKind = 0x101;
            SourceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class.
        /// </summary>
        /// <param name="kind">The paper source kind.</param>
        /// <param name="name">The paper source name.</param>
        public PaperSource(PaperSourceKind kind, string name)
        {
            // The enum value is stored by its number, so Kind reads back the same member only when
            // that number is 255 or less.
            RawKind = (int)kind;
            SourceName = name;
        }

        /// <summary>
        /// Gets or sets the paper source type (as a member of the <see cref="PaperSourceKind"/> enumeration).
        /// </summary>
        /// <value>One of the <see cref="PaperSourceKind"/> values.</value>
        public PaperSourceKind Kind
        {
            // Values up to 255 are cast straight to the enum, even ones it has no member for;
            // anything larger reads as Custom, and only RawKind keeps the exact number.
            get => RawKind > (int)byte.MaxValue ? PaperSourceKind.Custom : (PaperSourceKind)RawKind;
            // Setting Kind replaces RawKind, so any larger number held there is lost.
            set => RawKind = (int)value;
        }

        /// <summary>
        /// Gets or sets a value that represents the type of paper source.
        /// </summary>
        public int RawKind { get => rawKind; set => rawKind = value; }

        /// <summary>
        /// Gets or sets the name of the paper source.
        /// </summary>
        public string SourceName { get => sourceName; set => sourceName = value; }

        /// <summary>
        /// Displays paper source name and kind.
        /// </summary>
        /// <returns>Returns a string that contains the name of the paper source, and a value that represents the paper source.</returns>
        public override string ToString() { return string.Format("[PaperSource SourceName={0} Kind={1}]", SourceName, Kind); }
    }

    /// <summary>
    /// Provides extension methods for converting between Aspose and native <see cref="System.Drawing.Printing.PaperSource"/> types.
    /// </summary>
    public static class PaperSourceExtensions
    {
        /// <summary>
        /// Converts an Aspose <see cref="PaperSource"/> to a native <see cref="System.Drawing.Printing.PaperSource"/>.
        /// </summary>
        /// <param name="paperSource">The Aspose paper source.</param>
        /// <returns>The native paper source.</returns>
        public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
        {
            // Only RawKind and SourceName are copied; the native Kind follows from RawKind. A null
            // source throws NullReferenceException.
            return new System.Drawing.Printing.PaperSource
            {
                RawKind = paperSource.RawKind,
                SourceName = paperSource.SourceName
            };
        }

        /// <summary>
        /// Converts a native <see cref="System.Drawing.Printing.PaperSource"/> to an Aspose <see cref="PaperSource"/>.
        /// </summary>
        /// <param name="nativeSource">The native paper source.</param>
        /// <returns>The Aspose paper source.</returns>
        public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
        {
            // The initializer overwrites the default 0x101 and empty name set by the parameterless
            // constructor.
            return new PaperSource
            {
                RawKind = nativeSource.RawKind,
                SourceName = nativeSource.SourceName
            };
        }
    }
}
