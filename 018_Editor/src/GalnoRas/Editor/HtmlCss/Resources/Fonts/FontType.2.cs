/*
 * A value type that acts as an enumeration of font formats. It wraps a byte from 0 to 5, and its
 * private constructor is called only for the six static instances; default(FontType) equals
 * Undefined because its byte is zero. Each text property maps that byte to one fixed string
 * through its own switch and throws InvalidEnumArgumentException for any other byte. The three
 * Parse methods go the other way: they normalize the input, compare it with the matching property
 * of the five defined formats in a fixed order, and fall back to Undefined when nothing matches.
 * Equality, the operators and the hash all depend only on the byte.
 */
namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;

    [DebuggerDisplay("{FormalName}")]
    public struct FontType : IEquatable<FontType>, IResourceType
    {
        /// <summary>
        /// 0 is Undefined, and 1 to 5 are Woff, Woff2, Ttf, Eot and Otf in the order of the static
        /// fields below.
        /// </summary>
        private readonly byte _value;



        private FontType(byte value)
        {
            this._value = value;
        }



        private static readonly FontType _undefined = new FontType(0);
        private static readonly FontType _woff = new FontType(1);
        private static readonly FontType _woff2 = new FontType(2);
        private static readonly FontType _ttf = new FontType(3);
        private static readonly FontType _eot = new FontType(4);
        private static readonly FontType _otf = new FontType(5);



        public static FontType Undefined { get { return _undefined; } }

        /// <summary>
        /// Web Open Font Format 1.0.
        /// </summary>
        public static FontType Woff { get { return _woff; } }

        /// <summary>
        /// Web Open Font Format 2.0.
        /// </summary>
        public static FontType Woff2 { get { return _woff2; } }

        /// <summary>
        /// TrueType Format.
        /// </summary>
        public static FontType Ttf { get { return _ttf; } }

        /// <summary>
        /// Embedded OpenType Format.
        /// </summary>
        public static FontType Eot { get { return _eot; } }

        /// <summary>
        /// OpenType font format.
        /// </summary>
        public static FontType Otf { get { return _otf; } }



        /// <summary>
        /// ParseFromCssName matches against these strings, which are identical to FileExtension for
        /// every value.
        /// </summary>
        public string CssName
        {
            get
            {
                switch (this._value)
                {
                    case 0: return "undefined";
                    case 1: return "woff";
                    case 2: return "woff2";
                    case 3: return "ttf";
                    case 4: return "eot";
                    case 5: return "otf";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// Used by DebuggerDisplay; nothing in this struct parses it back.
        /// </summary>
        public string FormalName
        {
            get
            {
                switch (this._value)
                {
                    case 0: return "Undefined";
                    case 1: return "Woff (ver. 1.0)";
                    case 2: return "Woff2 (ver. 2.0)";
                    case 3: return "TrueType";
                    case 4: return "EmbeddedOpenType";
                    case 5: return "OpenType";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// Has no leading dot; FontResourceBase adds the dot when it builds a file name.
        /// </summary>
        public string FileExtension
        {
            get
            {
                switch (this._value)
                {
                    case 0: return "undefined";
                    case 1: return "woff";
                    case 2: return "woff2";
                    case 3: return "ttf";
                    case 4: return "eot";
                    case 5: return "otf";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// Differs from CssName for TrueType, Embedded OpenType and OpenType, which CSS format()
        /// expects as "truetype", "embedded-opentype" and "opentype".
        /// </summary>
        public string FontFormat
        {
            get
            {
                switch (this._value)
                {
                    case 0: return "undefined";
                    case 1: return "woff";
                    case 2: return "woff2";
                    case 3: return "truetype";
                    case 4: return "embedded-opentype";
                    case 5: return "opentype";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// All in lower case, so ParseFromMime can compare after lowercasing its input.
        /// </summary>
        public string MimeCode
        {
            get
            {
                switch (this._value)
                {
                    case 0: return "undefined"; // Technically, this is not a proper MIME code, but it's just a handy convention - this will server as a flag for undefined resource types.
                    case 1: return "application/font-woff";
                    case 2: return "application/font-woff2";
                    case 3: return "application/x-font-ttf";
                    case 4: return "application/vnd.ms-fontobject";
                    case 5: return "font/otf";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }



        public static FontType ParseFromCssName(string name)
        {
            if (name == null) throw new ArgumentNullException("name");

            // Lowercases, trims whitespace, strips quotes, then trims again for space inside the
            // quotes: " 'WOFF2' " becomes "woff2", and "' TTF '" becomes "ttf".
            string cleanName = name.ToLowerInvariant().Trim().Trim('\'', '"').Trim();

            // Only CssName values match, so "ttf" returns Ttf while the format() name "truetype"
            // returns Undefined.
            if (cleanName.Equals(Woff.CssName)) return Woff;
            if (cleanName.Equals(Woff2.CssName)) return Woff2;
            if (cleanName.Equals(Ttf.CssName)) return Ttf;
            if (cleanName.Equals(Eot.CssName)) return Eot;
            if (cleanName.Equals(Otf.CssName)) return Otf;

            return Undefined;
        }

        public static FontType ParseFromFilenameWithExtension(string filename)
        {
            if (filename == null) throw new ArgumentNullException("filename");

            string extension = Path.GetExtension(filename);
            // A bare extension such as "woff" has no dot, so GetExtension returns empty and the
            // whole string is used instead.
            if (extension == string.Empty) extension = filename;
            // For example, "fonts/Logo.WOFF2" gives ".WOFF2" and then "woff2", which matches
            // Woff2.
            extension = extension.TrimStart('.').ToLowerInvariant().Trim();

            if (extension.Equals(Woff.FileExtension)) return Woff;
            if (extension.Equals(Woff2.FileExtension)) return Woff2;
            if (extension.Equals(Ttf.FileExtension)) return Ttf;
            if (extension.Equals(Eot.FileExtension)) return Eot;
            if (extension.Equals(Otf.FileExtension)) return Otf;

            return Undefined;
        }

        public static FontType ParseFromMime(string mimeCode)
        {
            if (mimeCode == null) throw new ArgumentNullException("mimeCode");

            // For example, " Font/OTF " becomes "font/otf", which matches Otf.
            mimeCode = mimeCode.Trim().ToLowerInvariant();

            if (mimeCode.Equals(Woff.MimeCode)) return Woff;
            if (mimeCode.Equals(Woff2.MimeCode)) return Woff2;
            if (mimeCode.Equals(Ttf.MimeCode)) return Ttf;
            if (mimeCode.Equals(Eot.MimeCode)) return Eot;
            if (mimeCode.Equals(Otf.MimeCode)) return Otf;

            return Undefined;
        }

        /// <exception cref="ArgumentException" />
        public static FontType GetFirstDefined(params FontType[] fonts)
        {
            // Throws when CollectionHelpers.IsEmpty reports no entries, so an empty argument list
            // is an error and not Undefined.
            if (CollectionHelpers.IsEmpty(fonts)) throw new ArgumentException("No fonts were passed to the method!", "fonts");

            // Returns the first entry in argument order that is not Undefined: (Undefined, Ttf,
            // Woff) gives Ttf, and all Undefined gives Undefined.
            foreach (var font in fonts)
            {
                if (font != FontType.Undefined) return font;
            }

            return FontType.Undefined;
        }



        #region IEquatable<FontType> implementation

        private static bool AreEqual(FontType first, FontType second)
        {
            return first._value == second._value;
        }

        /// <summary>
        /// Checks equality of the current object and another instance.
        /// </summary>
        /// <param name="other">The instance to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FontType other)
        {
            return FontType.AreEqual(this, other);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // A boxed FontType compares by its byte, and an object of any other type is never
            // equal.
            if (obj == null) return false;

            return obj is FontType && FontType.AreEqual(this, (FontType)obj);
        }

        public static bool operator ==(FontType first, FontType second)
        {
            return FontType.AreEqual(first, second);
        }

        public static bool operator !=(FontType first, FontType second)
        {
            return !FontType.AreEqual(first, second);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the byte alone, which matches AreEqual, so equal values always hash the same.
            return this._value.GetHashCode();
        }

        #endregion
    }
}
