/*
 * Service contract for Document that mirrors IDocumentRepository member for member, except that
 * the restore-path lookup is named GetDocumentFromTrash here. Every write carries ChangesMade, Log
 * and RemoveCache on "Documents", so MoveDocuments gets ChangesMade here though not on the
 * repository. Reads carry Log instead of GenerateKey, and GetDocuments, GetJobDocuments and
 * GetJobInDocuments carry no attribute at all.
 */
using Galnoras;

using Galnoras.Data;
using Galnoras.Common;

namespace Galnoras.Core
{
    public interface IDocumentService
    {
        /// <summary>
        /// The language does not copy attributes from an interface method onto the method that
        /// implements it. Anything that acts on ChangesMade, Log or RemoveCache must therefore read
        /// them from these declarations.
        /// </summary>
        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool AddDocument(Document document);

        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool RemoveDocument(Document document);

        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool UpdateDocument(Document document);

        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool AddDocuments(Document[] documents);

        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool UpdateDocuments(Document[] documents);

        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool RemoveDocuments(Document[] documents);

        /// <summary>
        /// MoveDocuments is logged with the update exception type and, unlike its repository
        /// counterpart, also carries ChangesMade.
        /// </summary>
        [ChangesMade(typeof(Document))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        [RemoveCache("Documents", false)]
        bool MoveDocuments(decimal srcFolderId, decimal dstFolderId);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Document GetDocument(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Document GetDocument(string guid);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Document GetDocument(decimal folderId, string name);

        /// <summary>
        /// Takes the same parameters as the repository's GetDocumentByRestorePath: a long user id
        /// and a path string.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Document GetDocumentFromTrash(long userId, string path);


        /// <summary>
        /// These three array queries have no Log attribute.
        /// </summary>
        Galnoras.Data.Document[] GetDocuments(decimal[] ids);
        Galnoras.Data.Document[] GetJobDocuments(decimal jobId);
        Galnoras.Data.Document[] GetJobInDocuments(decimal jobId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Document[] GetJobOutDocuments(decimal jobId, decimal? parentDocumentId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Document[] GetDocumentsByPath(string path, long userId, string orderBy = null, bool orderAsc = true);

        /// <summary>
        /// Default values declared here apply only when the call goes through IDocumentService. A
        /// call on the implementing class uses that class's own defaults.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        PagedResult<Galnoras.Data.Document> GetJobsDocuments(long userId, int index, int count, JobActions actions = JobActions.Undefined, JobActions excludeActions = JobActions.Undefined, string orderBy = null, bool orderAsc = true);

        /// <summary>
        /// The sharing lists default index to 0 and count to -1, as the repository does.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        PagedResult<Galnoras.Data.Document> GetSharedDocuments(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        PagedResult<Galnoras.Data.Document> GetDocumentsSharedByUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        PagedResult<Galnoras.Data.Document> GetDocumentsSharedWithUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        DataSource[] GetJobDocumentDataSources(decimal jobId, decimal docId);
    }
}
