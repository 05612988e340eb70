/*
 * Service contract over the same DocumentUser links that adds AddDocumentUser, which
 * IDocumentUserRepository does not itself declare. Every write carries RemoveAppKeys on
 * "AuxDocuments", the group IDocumentRepository uses for its three sharing lists.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IDocumentUserService
    {

        /// <summary>
        /// AddDocumentUser carries IncCapacity on "document_share" but no Log; every other member
        /// here has Log.
        /// </summary>
        [IncCapacity("document_share", typeof(DocumentUser))]
        [RemoveAppKeys("AuxDocuments", false)]
        bool AddDocumentUser(decimal documentId, long userId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.DocumentUser GetDocumentUser(decimal documentId, long userId);
        
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        [RemoveAppKeys("AuxDocuments", false)]
        bool UpdateDocumentUser(Galnoras.Data.DocumentUser documentUser);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        [RemoveAppKeys("AuxDocuments", false)]
        bool RemoveDocumentUser(decimal documentId, long userId);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        [RemoveAppKeys("AuxDocuments", false)]
        bool RemoveDocumentUsers(decimal documentId);

        /// <summary>
        /// GetDocumentOwner returns a User rather than a DocumentUser.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.User GetDocumentOwner(decimal documentId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.User[] GetDocumentSharers(decimal documentId);
    }
}
