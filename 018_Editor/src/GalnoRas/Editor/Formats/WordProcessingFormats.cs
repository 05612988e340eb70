using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Word Processing document formats.
    /// 
    /// </summary>
    public class WordProcessingFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so the eleven fields below are the only word-processing formats, each tagged
        /// WordProcessing. Doc and Dot reuse one description entry. FlatOpc and WordML pass the
        /// same description and media type entries as SpreadsheetFormats.SpreadsheetML, so those
        /// values cannot distinguish them.
        /// </summary>
        private WordProcessingFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.WordProcessing)
        {
        }

        /// <summary>
        /// Represents a Microsoft Word 97-2003 OLE WordDocument stream format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Doc = new WordProcessingFormats(1, StringTable.Lookup(2080144297), StringTable.Lookup(2080144344), StringTable.Lookup(2080144369));

        /// <summary>
        /// Represents a Microsoft Word Open XML (OOXML) document format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Docx = new WordProcessingFormats(2, StringTable.Lookup(2080144383), StringTable.Lookup(2080143933), StringTable.Lookup(2080144015));

        /// <summary>
        /// Represents a Microsoft Word Document Template format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Dot = new WordProcessingFormats(3, StringTable.Lookup(2080144026), StringTable.Lookup(2080144344), StringTable.Lookup(2080144063));

        /// <summary>
        /// Represents a Docm OOXML format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Docm = new WordProcessingFormats(4, StringTable.Lookup(2080144069), StringTable.Lookup(2080144654), StringTable.Lookup(2080144705));

        /// <summary>
        /// Represents a Microsoft Word Open XML (OOXML) document template format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Dotx = new WordProcessingFormats(5, StringTable.Lookup(2080144716), StringTable.Lookup(2080144786), StringTable.Lookup(2080144860));

        /// <summary>
        /// Represents a Macro-Enabled OOXML file format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Dotm = new WordProcessingFormats(6, StringTable.Lookup(2080144875), StringTable.Lookup(2080144428), StringTable.Lookup(2080144487));

        /// <summary>
        /// Represents a Flat OPC document format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats FlatOpc = new WordProcessingFormats(7, StringTable.Lookup(2080144498), StringTable.Lookup(2080125796), StringTable.Lookup(2080114255));

        /// <summary>
        /// Represents a MS RTF format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Rtf = new WordProcessingFormats(8, StringTable.Lookup(2080144546), StringTable.Lookup(2080144575), StringTable.Lookup(2080144593));

        /// <summary>
        /// Represents a Open Office document format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Odt = new WordProcessingFormats(9, StringTable.Lookup(2080144607), StringTable.Lookup(2080145166), StringTable.Lookup(2080145208));

        /// <summary>
        /// Represents a Open Office Template format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats Ott = new WordProcessingFormats(10, StringTable.Lookup(2080145222), StringTable.Lookup(2080145278), StringTable.Lookup(2080145329));

        /// <summary>
        /// Represents a Microsoft Word Processing XML document format.
        /// 
        /// </summary>
        public static readonly WordProcessingFormats WordML = new WordProcessingFormats(11, StringTable.Lookup(2080145343), StringTable.Lookup(2080125796), StringTable.Lookup(2080114255));

        /// <summary>
        /// Gets a collection of all available word processing formats.
        /// 
        /// </summary>
        public static IEnumerable<WordProcessingFormats> All
        {
            get
            {
                // Runs on every read of All; no result is kept in this class.
                return FormatFamilyBase.GetAll<WordProcessingFormats>();
            }
        }

        /// <summary>
        /// Gets the word processing format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">Word processing format was not found by specified <paramref name="extension" />.</exception>
        public static WordProcessingFormats FromExtension(string extension)
        {
            // The extension goes through unchanged; only the cast operator strips a file name down
            // to its last segment.
            return DocumentFormatBase.FromExtension<WordProcessingFormats>(extension);
        }

        /// <summary>
        /// Explicit, so no string becomes a format without a visible cast. Accepts "docx" as well
        /// as "letter.docx".
        /// </summary>
        public static explicit operator WordProcessingFormats(string extension)
        {
            // Checked before Split, which would throw NullReferenceException on null rather than
            // the documented ArgumentNullException.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080145387));

            // Split always returns at least one element, so Last cannot fail: "letter.v2.docx"
            // gives "docx" and "docx" stays "docx". Both "" and "letter." pass an empty string on
            // to the lookup.
            return DocumentFormatBase.FromExtension<WordProcessingFormats>(extension.Split('.').Last());
        }
    }
}
