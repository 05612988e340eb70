using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Spreadsheet (Excel) document formats.
    /// 
    /// </summary>
    public class SpreadsheetFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so these fifteen fields are the only spreadsheet formats, each tagged
        /// Spreadsheet here. Xls and Xlt reuse one description entry, and Fods shares its
        /// description entry with TextualFormats.Xml. SpreadsheetML passes the same description and
        /// media type entries as WordProcessingFormats.FlatOpc and WordML. That media type entry
        /// also serves TextualFormats.Xml, so media type alone does not tell these formats apart.
        /// </summary>
        private SpreadsheetFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.Spreadsheet)
        {
        }

        /// <summary>
        /// Represents a Microsoft Excel Binary (XLS) spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xls = new SpreadsheetFormats(1, StringTable.Lookup(2080113380), StringTable.Lookup(2080113937), StringTable.Lookup(2080113968));

        /// <summary>
        /// Represents a Microsoft Excel Binary (XLS) spreadsheet template format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xlt = new SpreadsheetFormats(2, StringTable.Lookup(2080113982), StringTable.Lookup(2080113937), StringTable.Lookup(2080114013));

        /// <summary>
        /// Represents a Microsoft Excel Open Xml (XLSX) spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xlsx = new SpreadsheetFormats(3, StringTable.Lookup(2080114027), StringTable.Lookup(2080114072), StringTable.Lookup(2080114144));

        /// <summary>
        /// Represents a Microsoft Excel Open Xml (XLSM) spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xlsm = new SpreadsheetFormats(4, StringTable.Lookup(2080114159), StringTable.Lookup(2080113699), StringTable.Lookup(2080113748));

        /// <summary>
        /// Represents a Microsoft Excel Binary 2007+ binary spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xlsb = new SpreadsheetFormats(5, StringTable.Lookup(2080113763), StringTable.Lookup(2080113798), StringTable.Lookup(2080113858));

        /// <summary>
        /// Represents a Microsoft Excel Open Xml (XLTX) spreadsheet template format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xltx = new SpreadsheetFormats(6, StringTable.Lookup(2080113865), StringTable.Lookup(2080113918), StringTable.Lookup(2080114501));

        /// <summary>
        /// Represents a Microsoft Excel Open Xml (XLTM) spreadsheet template format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xltm = new SpreadsheetFormats(7, StringTable.Lookup(2080114512), StringTable.Lookup(2080114564), StringTable.Lookup(2080114620));

        /// <summary>
        /// Represents a Microsoft Excel Open Xml (XLAM) spreadsheet macro-enabled format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Xlam = new SpreadsheetFormats(8, StringTable.Lookup(2080114635), StringTable.Lookup(2080114657), StringTable.Lookup(2080114202));

        /// <summary>
        /// Represents a Microsoft Excel SpreadSheet ML XML file format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats SpreadsheetML = new SpreadsheetFormats(9, StringTable.Lookup(2080114209), StringTable.Lookup(2080125796), StringTable.Lookup(2080114255));

        /// <summary>
        /// Represents a Open Office Spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Ods = new SpreadsheetFormats(10, StringTable.Lookup(2080114261), StringTable.Lookup(2080114302), StringTable.Lookup(2080114355));

        /// <summary>
        /// Represents a Flat OOXML spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Fods = new SpreadsheetFormats(11, StringTable.Lookup(2080114361), StringTable.Lookup(2080114404), StringTable.Lookup(2080114423));

        /// <summary>
        /// Represents a Star calc 1.0 spreadsheet format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Sxc = new SpreadsheetFormats(12, StringTable.Lookup(2080143618), StringTable.Lookup(2080143658), StringTable.Lookup(2080143689));

        /// <summary>
        /// Represents a Microsoft Excel Data Interchange Format file format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Dif = new SpreadsheetFormats(13, StringTable.Lookup(2080143703), StringTable.Lookup(2080143739), StringTable.Lookup(2080143752));

        /// <summary>
        /// Represents a CSV format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Csv = new SpreadsheetFormats(14, StringTable.Lookup(2080143766), StringTable.Lookup(2080143797), StringTable.Lookup(2080117708));

        /// <summary>
        /// Represents a TSV format.
        /// 
        /// </summary>
        public static readonly SpreadsheetFormats Tsv = new SpreadsheetFormats(15, StringTable.Lookup(2080143812), StringTable.Lookup(2080143845), StringTable.Lookup(2080117722));

        /// <summary>
        /// Gets a collection of all available spreadsheet formats.
        /// 
        /// </summary>
        public static IEnumerable<SpreadsheetFormats> All
        {
            get
            {
                // Read again on every access to All; this class keeps no cached list.
                return FormatFamilyBase.GetAll<SpreadsheetFormats>();
            }
        }

        /// <summary>
        /// Gets the spreadsheet format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">Spreadsheet format was not found by specified <paramref name="extension" />.</exception>
        public static SpreadsheetFormats FromExtension(string extension)
        {
            // Passed through unchanged; trimming a file name to its extension happens only in the
            // cast operator.
            return DocumentFormatBase.FromExtension<SpreadsheetFormats>(extension);
        }

        /// <summary>
        /// Explicit cast from a bare extension ("xlsx") or a file name ("budget.xlsx"); the part
        /// after the last dot is what gets looked up.
        /// </summary>
        public static explicit operator SpreadsheetFormats(string extension)
        {
            // Must come before Split, which would throw NullReferenceException on a null string.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080143365));

            // Split never returns an empty array, so Last always has an element: "q1.final.csv"
            // gives "csv" and "csv" stays "csv". Both "" and "sheet." give an empty string, which
            // is passed to the lookup rather than rejected here.
            return DocumentFormatBase.FromExtension<SpreadsheetFormats>(extension.Split('.').Last());
        }
    }
}
