using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the root package intended to work with metadata of a diagram document.
    /// </summary>
    public partial class DiagramRootPackage : DocumentRootPackage<DiagramPackage>
    {
        /// <summary>
        /// Iterates over the objects held by the package that must be disposed.
        /// </summary>
        protected override IEnumerable<IDisposable> EnumerateChildren(DirectoryStructure dir)
        {
            // The diagram is the only disposable object this root package yields, so it is
            // released together with the package.
            yield return diagram;
        }
    }
}
