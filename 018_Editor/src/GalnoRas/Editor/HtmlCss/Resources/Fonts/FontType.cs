using System;
using System.Diagnostics;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Represents the supported font types.
    /// </summary>
    [DebuggerDisplay("{FormalName}")]
    public struct FontType : System.IEquatable<FontType>, IResourceType
    {
        #region Internal fields

        /// <summary>
        /// The internal font type from domain model.
        /// </summary>
        private readonly ConfigRegistry _type;
        #endregion



        #region Internal constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FontType"/> structure.
        /// </summary>
        /// <param name="fontType">Internal core font type.</param>
        internal FontType(ConfigRegistry fontType)
        {
            // Holds only the wrapped ConfigRegistry. Names, extensions, formats and MIME codes are
            // all delegated to it.
            _type = fontType;
        }
        #endregion



        #region Public enumerators

        /// <summary>
        /// Gets the undefined font.
        /// </summary>
        public static FontType Undefined => new FontType(ConfigRegistry.Undefined());


        /// <summary>
        /// Gets the <c>WOFF</c> font type.
        /// </summary>
        public static FontType Woff => new FontType(ConfigRegistry.Woff());


        /// <summary>
        /// Gets the <c>WOFF2</c> font type.
        /// </summary>
        public static FontType Woff2 => new FontType(ConfigRegistry.Woff2());


        /// <summary>
        /// Gets the <c>TTF</c> font type.
        /// </summary>
        public static FontType Ttf => new FontType(ConfigRegistry.Ttf());


        /// <summary>
        /// Gets the <c>OTF</c> font type.
        /// </summary>
        public static FontType Otf => new FontType(ConfigRegistry.Otf());


        /// <summary>
        /// Gets the <c>TTC</c> font type.
        /// </summary>
        public static FontType Ttc => new FontType(ConfigRegistry.Ttc());


        /// <summary>
        /// Gets the <c>EOT</c> font type.
        /// </summary>
        public static FontType Eot => new FontType(ConfigRegistry.Eot());
        #endregion



        #region Public properties
        /// <summary>
        /// Gets the name of a font type in CSS.
        /// </summary>
        public string CssName => _type.GetCssName();


        /// <summary>
        /// Gets the formal name of a font type representation.
        /// This can be <c>EOT</c>, <c>TTF</c>, <c>OTF</c>, <c>TTC</c>, etc.
        /// </summary>
        public string FormalName => _type.GetFormalName();


        /// <summary>
        /// Gets the filename extension of a font type.
        /// </summary>
        public string FileExtension => _type.GetFileExtension();

        /// <summary>
        /// Gets the file format as string of a font in CSS.
        /// </summary>
        public string FontFormat => _type.GetFontFormat();

        /// <summary>
        /// Gets the font MIME code, returned as an HTTP response header.
        /// </summary>
        public string MimeCode => _type.GetMimeCode();
        #endregion



        #region Internal methods

        /// <summary>
        /// Gets the internal structure from the domain model of the inner core font type.
        /// </summary>
        internal ConfigRegistry GetUnderlying()
        {
            return (_type);
        }
        #endregion



        #region Public static methods: font type determination

        /// <summary>
        /// Parses the <c>FontType</c> structure from font name in CSS.
        /// </summary>
        public static FontType ParseFromCssName(string name)
        {
            // This wrapper adds no check. What an unknown name maps to is decided by
            // ConfigRegistry.FromCssName.
            var core = ConfigRegistry.FromCssName(name);

            return new FontType(core);
        }


        /// <summary>
        /// Parses the <c>FontType</c> structure from a file name that contains a filename extension.
        /// Supports <c>*.eot</c>, <c>*.ttc</c>, <c>*.ttf</c>, <c>*.otf</c>, <c>*.woff</c>, <c>*.woff2</c>.
        /// </summary>
        /// <param name="filename">The filename that contains filename extension of a font file.</param>
        public static FontType ParseFromFilenameWithExtension(string filename)
        {
            var core = ConfigRegistry.FromFilenameWithExtension(filename);

            return new FontType(core);
        }


        /// <summary>
        /// Parses the <c>FontType</c> structure from a font <c>MIME</c> code.
        /// </summary>
        /// <param name="mimeCode">The MIME code from an HTTP response header.</param>
        public static FontType ParseFromMime(string mimeCode)
        {
            var core = ConfigRegistry.FromMime(mimeCode);

            return (new FontType(core));
        }
        #endregion



        #region Public static methods: font type determination

        /// <summary>
        /// Gets the first of the enumerated valid font file types.
        /// That is, there is at least a first enumerator that is not undefined.
        /// </summary>
        /// <param name="fonts">The font type enumerators.</param>
        /// <exception cref="ArgumentException"><i>fonts</i> is null or empty.</exception>
        public static FontType GetFirstDefined(params FontType[] fonts)
        {
            if (ListHelper.IsAnyNullOrEmpty(fonts))
            {
                throw new ArgumentException(StringTable.Lookup(2080142814), StringTable.Lookup(2080142845));
            }

            foreach (var font in fonts)
            {
                // Returns the first entry that is not Undefined, in argument order. For example,
                // (Undefined, Woff, Ttf) gives Woff.
                if (font != Undefined)
                {
                    return font;
                }
            }

            // If every entry is Undefined, the result is Undefined rather than an exception. Only
            // null or empty input throws.
            return Undefined;
        }
        #endregion



        #region Equality and comparison

        /// <summary>
        /// Determines whether the specified <see cref="object">object</see> are equal?
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        private static bool Equals(FontType left, FontType right)
        {
            // Equality rests entirely on ConfigRegistry's == operator. Each static property builds
            // a new FontType, so identity never decides.
            return (left._type == right._type);
        }

        /// <summary>
        /// Determines whether the specified <see cref="FontType" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="FontType" /> to compare with this instance.</param>
        public bool Equals(FontType other)
        {
            // For two FontType arguments this private overload is chosen over
            // object.Equals(object, object), so nothing is boxed.
            return (Equals(this, other));
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A boxed FontType compares by its wrapped value; any other type gives false.
            return (obj is FontType && Equals(this, (FontType)obj));
        }

        /// <summary>
        /// Compares two <c>FontType</c> structures.
        /// </summary>
        public static bool operator ==(FontType first, FontType second)
        {
            return (Equals(first, second));
        }

        /// <summary>
        /// Compares two <c>FontType</c> structures.
        /// </summary>
        public static bool operator !=(FontType first, FontType second)
        {
            return (!Equals(first, second));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
        public override int GetHashCode()
        {
            // Hashes the same wrapped value that equality compares. Equal values hash equally as
            // long as ConfigRegistry's hash agrees with its ==.
            return _type.GetHashCode();
        }
        #endregion
    }
}
