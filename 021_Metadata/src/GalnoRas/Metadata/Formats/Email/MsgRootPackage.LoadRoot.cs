using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// Represents Microsoft Outlook MSG email format metadata.
    /// </summary>
    public partial class MsgRootPackage : EmailRootPackage
    {
        /// <summary>
        /// Enumerates the underlying message store held by this package.
        /// </summary>
        public override IEnumerable<System.IDisposable> LoadRoot()
        {
            // Exactly one item is yielded, the message store field, and nothing here runs until
            // the caller starts enumerating.
            yield return this.mapiMessageStore;
        }
    }
}
