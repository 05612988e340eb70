/*
 * Yields, lazily and in GetPropertyInfos order, the name of each property info, skipping every
 * property for which IsCastMethodExist returns true.
 */
using System.Collections.Generic;
using BaseClasses = Aspose.Email.Storage;
using IPstStorage = Aspose.Email.Storage.Pst;
using INoteStorage = Aspose.Email.Storage.Nsf;
using GalnoRas.Conversion.Internal.Metadata;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Describes basic interface for all document infos
    /// </summary>
    public abstract partial class DocumentInfo : IDocumentInfo
    {
        private IEnumerable<string> GetNames()
        {
            foreach (var info in GetPropertyInfos())
            {
                if (IsCastMethodExist(info))
                    continue;

                yield return info.Name;
            }
        }
    }
}
