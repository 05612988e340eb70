using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Internal.Common;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the root package for spreadsheet documents.
    /// </summary>
    public partial class SpreadsheetRootPackage : DocumentRootPackage<SpreadsheetPackage>
    {
        /// <summary>
        /// Returns a collection of disposable objects.
        /// </summary>
        /// <returns>An <see cref="IEnumerable{T}"/> instance that can be used to iterate objects.</returns>
        protected override IEnumerable<IDisposable> GetDisposables()
        {
            // Only the package context is yielded, so any other resource this package must release
            // on disposal has to be added here.
            yield return this.packageContext;
        }
    }
}
