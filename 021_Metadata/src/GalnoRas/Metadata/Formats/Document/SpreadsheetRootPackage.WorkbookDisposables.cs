using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents metadata of the spreadsheet file.
    /// </summary>
    public partial class SpreadsheetRootPackage : DocumentRootPackage<SpreadsheetPackage>
    {
        /// <summary>
        /// Deferred iterator that yields only the workbook, read when the caller enumerates.
        /// </summary>
        internal IEnumerable<IDisposable> GetDisposables()
        {
            yield return workbook;
        }
    }
}
