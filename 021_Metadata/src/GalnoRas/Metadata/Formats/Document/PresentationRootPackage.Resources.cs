/*
 * Exposes the root package's disposable resources as a sequence that holds only the context field
 * and is yielded anew on each enumeration.
 */
namespace GalnoRas.Metadata.Formats.Document
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Presentation root package.
    /// </summary>
    public partial class PresentationRootPackage : DocumentRootPackage<PresentationPackage>
    {
        private IEnumerable<IDisposable> Resources
        {
            get
            {
                yield return context;
            }
        }
    }
}
