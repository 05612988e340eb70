using GalnoRas.Conversion.Contracts;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents comments position
    /// </summary>
    [Serializable]
    public class SpreadsheetPrintComments : Enumeration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetPrintComments"></see> class.
        /// </summary>
        public SpreadsheetPrintComments()
        {
        }

        /// <summary>
        /// The named values below come only from this private constructor.
        /// </summary>
        private SpreadsheetPrintComments(string displayName, string description) : base(displayName, description)
        {
        }

        /// <summary>
        /// Print comments with displayed
        /// </summary>
        public static readonly SpreadsheetPrintComments PrintInPlace = new SpreadsheetPrintComments("Print in place", "Print comments with displayed");

        /// <summary>
        /// Not printing comments
        /// </summary>
        public static readonly SpreadsheetPrintComments PrintNoComments = new SpreadsheetPrintComments("Print no comments", "Not printing comments");

        /// <summary>
        /// Print comments at sheet end
        /// </summary>
        public static readonly SpreadsheetPrintComments PrintSheetEnd = new SpreadsheetPrintComments("Print at sheet end", "Print comments at sheet end");

        /// <summary>
        /// Print comments with replies at sheet end
        /// </summary>
        public static readonly SpreadsheetPrintComments PrintWithThreadedComments = new SpreadsheetPrintComments("Print at sheet end with replies", "Print comments with replies at sheet end");
    }
}
