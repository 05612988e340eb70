using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// Represents the root package of .eml email metadata.
    /// </summary>
    public partial class EmlRootPackage : EmailRootPackage
    {
        /// <summary>
        /// Always yields mailStore, even when it is null, so the sequence always has exactly one
        /// item.
        /// </summary>
        protected override IEnumerable<IDisposable> GetOwnedObjectsOnDispose()
        {
            yield return mailStore;
        }
    }
}
