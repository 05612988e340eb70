using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.DublinCore;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents root package of office word processing document metadata.
    /// </summary>
    public partial class WordProcessingRootPackage : DocumentRootPackage<WordProcessingPackage>, IDublinCore
    {
        /// <summary>
        /// Gets all nested packages.
        /// </summary>
        /// <returns>A collection of packages.</returns>
        public override IEnumerable<IDisposable> GetPackages()
        {
            // Only the document is yielded, so a caller that disposes every returned package
            // disposes just this one object.
            yield return this.document;
        }
    }
}
