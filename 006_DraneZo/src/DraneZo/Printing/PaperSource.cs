using DraneZo.Printing;
using DraneZo = DraneZo;

namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies the paper source in terms of a standard paper tray.
    /// </summary>
    public sealed class PaperSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class with default
        /// property values.
        /// </summary>
        public PaperSource()
        {
            // 257 is above 0xff, so Kind reads back as Custom for a default instance while RawKind
            // keeps 257. SourceName starts empty rather than null.
            RawKind = 257;
            SourceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class with the
        /// specified paper source kind and source name.
        /// </summary>
        /// <param name="kind">One of the <see cref="PaperSourceKind"/> values.</param>
        /// <param name="name">A string representing the source name.</param>
        public PaperSource(PaperSourceKind kind, string name)
        {
            RawKind = (int)kind;
            // The name is stored as given. Unlike the parameterless constructor, this one does not
            // replace null with an empty string.
            SourceName = name;
        }

        /// <summary>
        /// Gets or sets the paper source.
        /// </summary>
        public PaperSourceKind Kind
        {
            // Any raw number above 255 reports as Custom. Numbers up to 255, including negatives
            // and values the enum does not name, are cast straight through. RawKind keeps the
            // exact number either way.
            get { return RawKind > 0xff ? PaperSourceKind.Custom : (PaperSourceKind)RawKind; }
            // Setting Kind replaces RawKind with the enum's number, so any raw value held before
            // is lost.
            set { RawKind = (int)value; }
        }

        /// <summary>
        /// Gets or sets an integer representing one of the <see cref="PaperSourceKind"/> values.
        /// </summary>
        public int RawKind { get; set; }

        /// <summary>
        /// Gets or sets the name of the paper source.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// Provides some interesting information about the paper source in
        /// the form of a string.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that contains the source name of the paper source
        /// and the name of the paper source kind.
        /// </returns>
        public override string ToString()
        {
            // This uses Kind, so every raw number above 255 prints as Custom. A null SourceName
            // prints as nothing.
            return string.Format("[{0} {1}]", this.SourceName, this.Kind);
        }
    }
}

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides extensions to the <see cref="DraneZo::Printing.PaperSource"/>.
    /// </summary>
    public static class PaperSourceExtensions
    {
        /// <summary>
        /// Gets the <see cref="System.Drawing.Printing.PaperSource"/> object corresponds to the 
        /// specified <see cref="DraneZo::Printing.PaperSource"/> object.
        /// </summary>
        /// <param name="paperSource">
        /// The specified <see cref="DraneZo::Printing.PaperSource"/> object.
        /// </param>
        /// <returns>
        /// <para><b>Return value</b></para>
        /// <para>
        /// The corresponding <see cref="System.Drawing.Printing.PaperSource"/> object.
        /// </para>
        /// </returns>
        public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
        {
            System.Drawing.Printing.PaperSource nativePaperSource = new System.Drawing.Printing.PaperSource();

            // RawKind is copied instead of Kind so that raw numbers above 255 survive the
            // conversion. A null argument throws NullReferenceException here.
            nativePaperSource.RawKind = paperSource.RawKind;
            nativePaperSource.SourceName = paperSource.SourceName;

            return nativePaperSource;
        }

        /// <summary>
        /// Gets the <see cref="DraneZo::Printing.PaperSource"/> object corresponds to the 
        /// specified <see cref="System.Drawing.Printing.PaperSource"/> object.
        /// </summary>
        /// <param name="nativeSource">
        /// The specified <see cref="System.Drawing.Printing.PaperSource"/> object.
        /// </param>
        /// <returns>
        /// <para><b>Return value</b></para>
        /// <para>
        /// The corresponding <see cref="DraneZo::Printing.PaperSource"/> object.
        /// </para>
        /// </returns>
        public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
        {
            PaperSource paperSource = new PaperSource();

            // This overwrites the 257 default set by the parameterless constructor.
            paperSource.RawKind = nativeSource.RawKind;
            paperSource.SourceName = nativeSource.SourceName;

            return paperSource;
        }
    }
}
