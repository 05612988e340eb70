/*
 * Small value type that names the text resource kinds by a byte ordinal: 0 Undefined, 1 Css, 2
 * Xml. FormalName, FileExtension and MimeCode map the ordinal to table strings.
 * ParseFromFilenameWithExtension picks a kind by comparing a file's extension with those strings.
 * Equality and hashing depend only on the ordinal.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
    [DebuggerDisplay("{FormalName}")]
    public struct TextType : IEquatable<TextType>, IResourceType
    {
        private readonly byte _ordinal;

        private TextType(byte ordinal)
        {
            _ordinal = ordinal;
        }

        /// <summary>
        /// default(TextType) also has ordinal 0, so an unassigned value equals Undefined. The
        /// private constructor is called only here, with 0, 1 and 2, so the default branches below
        /// throw only for ordinals that are never built.
        /// </summary>
        private static readonly TextType myUndefined = new TextType(0);
        private static readonly TextType myCss = new TextType(1);
        private static readonly TextType myXml = new TextType(2);


        public static TextType Undefined => myUndefined;

        public static TextType Css => myCss;

        public static TextType Xml => myXml;


        public string FormalName
        {
            get
            {
                switch (_ordinal)
                {
                    case 0: return StringTable.Lookup(2080142246);
                    case 1: return StringTable.Lookup(2080137459);
                    case 2: return StringTable.Lookup(2080137465);
                    default: throw new InvalidOperationException();
                }
            }
        }

        public string FileExtension
        {
            get
            {
                switch (_ordinal)
                {
                    case 0: return StringTable.Lookup(2080142291);
                    case 1: return StringTable.Lookup(2080124299);
                    case 2: return StringTable.Lookup(2080114255);
                    default: throw new InvalidOperationException();
                }
            }
        }

        public string MimeCode
        {
            get
            {
                switch (_ordinal)
                {
                    case 0: return StringTable.Lookup(2080142291);
                    case 1: return StringTable.Lookup(2080137991);
                    case 2: return StringTable.Lookup(2080114404);
                    default: throw new InvalidOperationException();
                }
            }
        }


        public bool Equals(TextType other) => _ordinal == other._ordinal;

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return obj is TextType && Equals((TextType)obj);
        }

        public static bool operator ==(TextType first, TextType second) => first._ordinal == second._ordinal;

        public static bool operator !=(TextType first, TextType second) => first._ordinal != second._ordinal;

        public override int GetHashCode() => _ordinal.GetHashCode();

        public static TextType ParseFromFilenameWithExtension(string filename)
        {
            if (filename is null)
            {
                throw new ArgumentNullException(StringTable.Lookup(2080138006));
            }

            // Example: "dir/Style.CSS" gives ".CSS", which is trimmed and lower-cased to "css". A
            // name with no dot, such as "css", is used whole, so a bare extension also parses.
            var extension = Path.GetExtension(filename);
            if (extension == string.Empty)
            {
                extension = filename;
            }

            extension = extension.TrimStart('.').ToLowerInvariant().Trim();

            // This is an ordinal, case-sensitive comparison against the table strings, so a match
            // needs FileExtension to hold the same lower-case text without a leading dot. Anything
            // else gives Undefined.
            if (extension.Equals(Css.FileExtension))
            {
                return Css;
            }

            if (extension.Equals(Xml.FileExtension))
            {
                return Xml;
            }

            return Undefined;
        }
    }
}
