using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Cad
{
    /// <summary>
    /// Represents root package for CAD drawing files (DWG, DXF, etc.).
    /// </summary>
    public abstract partial class CadRootPackage : RootMetadataPackage
    {
        /// <summary>
        /// The loaded drawing in document is the only item listed for disposal.
        /// </summary>
        protected override IEnumerable<IDisposable> DisposableCollection
        {
            get
            {
                yield return this.document;
            }
        }
    }
}
