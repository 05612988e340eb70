using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Textual document formats.
    /// 
    /// </summary>
    public class TextualFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so the seven fields are the full textual set, all tagged Textual. Html and
        /// Mhtml share their media type entries with EmailFormats. Xml shares its entry with the
        /// XML-based spreadsheet and word-processing formats, so one media type can map to formats
        /// in several families.
        /// </summary>
        private TextualFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.Textual)
        {
        }

        /// <summary>
        /// Represents Hyper Text Markup Language (HTML) textual format.
        /// 
        /// </summary>
        public static readonly TextualFormats Html = new TextualFormats(1, StringTable.Lookup(2080143376), StringTable.Lookup(2080143419), StringTable.Lookup(2080114926));

        /// <summary>
        /// Represents Extensible Markup Language (XML) textual format.
        /// 
        /// </summary>
        public static readonly TextualFormats Xml = new TextualFormats(2, StringTable.Lookup(2080143435), StringTable.Lookup(2080114404), StringTable.Lookup(2080114255));

        /// <summary>
        /// Represents TXT textual format.
        /// 
        /// </summary>
        public static readonly TextualFormats Txt = new TextualFormats(3, StringTable.Lookup(2080143474), StringTable.Lookup(2080143739), StringTable.Lookup(2080117728));

        /// <summary>
        /// Represents Markdown (MD) textual format.
        /// 
        /// </summary>
        public static readonly TextualFormats Md = new TextualFormats(4, StringTable.Lookup(2080143493), StringTable.Lookup(2080143526), StringTable.Lookup(2080117657));

        /// <summary>
        /// Represents Javascript Object Notation (JSON) format.
        /// 
        /// </summary>
        public static readonly TextualFormats Json = new TextualFormats(5, StringTable.Lookup(2080143546), StringTable.Lookup(2080125822), StringTable.Lookup(2080143586));

        /// <summary>
        /// Represents Mail HTML (MHTML) textual format.
        /// 
        /// </summary>
        public static readonly TextualFormats Mhtml = new TextualFormats(6, StringTable.Lookup(2080143593), StringTable.Lookup(2080144174), StringTable.Lookup(2080117690));

        /// <summary>
        /// Represents Compressed HTML (CHM) textual format.
        /// 
        /// </summary>
        public static readonly TextualFormats Chm = new TextualFormats(7, StringTable.Lookup(2080144195), StringTable.Lookup(2080144246), StringTable.Lookup(2080144276));

        /// <summary>
        /// Gets a collection of all available textual formats.
        /// 
        /// </summary>
        public static IEnumerable<TextualFormats> All
        {
            get
            {
                // Called on each read of All; no list is cached here.
                return FormatFamilyBase.GetAll<TextualFormats>();
            }
        }

        /// <summary>
        /// Gets the textual format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">Textual format was not found by specified <paramref name="extension" />.</exception>
        public static TextualFormats FromExtension(string extension)
        {
            // The argument is passed through untrimmed; the cast operator is what reduces
            // "notes.md" to "md".
            return DocumentFormatBase.FromExtension<TextualFormats>(extension);
        }

        /// <summary>
        /// Explicit, so conversion from a string always needs a visible cast.
        /// </summary>
        public static explicit operator TextualFormats(string extension)
        {
            // Null is rejected before Split can throw NullReferenceException.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080144290));

            // Takes the segment after the last dot: "page.html" gives "html", and "page." gives an
            // empty string.
            return DocumentFormatBase.FromExtension<TextualFormats>(extension.Split('.').Last());
        }
    }
}
