namespace GalnoRas.Metadata.Formats.Document;

using GalnoRas.Metadata.Standards.Xmp;
using System;
using System.Collections.Generic;

/// <summary>
/// Class representing concrete root package for PDF document is the collector of all possible descriptors, inspectors, inspection packages and heirs.
/// </summary>
public partial class PdfRootPackage : DocumentRootPackage<PdfPackage>, IXmp
{
    /// <summary>
    /// Gets all sub packages.
    /// </summary>
    /// <returns>Returns iterator of all sub packages associated with the source document.</returns>
    public new IEnumerable<IDisposable> GetEnumerator()
    {
        // Yields only the underlying PDF document, for disposal. Because it is declared with new,
        // a base-typed reference does not reach it.
        yield return this.pdfDocument;
    }
}
