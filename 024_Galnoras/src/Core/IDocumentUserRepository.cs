/*
 * Repository contract for DocumentUser links between a decimal document id and a long user id. It
 * covers removal of one link or of all links for a document, owner and sharer lookups, a
 * single-link lookup and an update.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IDocumentUserRepository : IRepository<DocumentUser>
    {

        /// <summary>
        /// Both removals carry RemoveKey with three formats and RemoveAppKeys on "AuxDocuments".
        /// The update at the end lists only two of those formats, leaving out "DocumentUsers_{0}".
        /// </summary>
        [RemoveKey("SharedDocuments_{0}", "DocumentUsers_{0}", "DocumentOwner_{0}")]
        [RemoveAppKeys("AuxDocuments", false)]
        bool RemoveDocumentUser(decimal documentId, long userId);

        [RemoveKey("SharedDocuments_{0}", "DocumentUsers_{0}", "DocumentOwner_{0}")]
        [RemoveAppKeys("AuxDocuments", false)]
        bool RemoveDocumentUsers(decimal documentId);

        [GenerateKey("DocumentOwner_{0}")]
        Galnoras.Data.User GetDocumentOwner(decimal documentId);

        Galnoras.Data.User[] GetDocumentSharers(decimal documentId);
        Galnoras.Data.DocumentUser GetDocumentUser(decimal documentId, long userId);

        [RemoveKey("SharedDocuments_{0}", "DocumentOwner_{0}")]
        [RemoveAppKeys("AuxDocuments", false)]
        bool UpdateDocumentUser(Galnoras.Data.DocumentUser documentUser);

    }
}
