/*
 * Repository contract for Document. It covers single and batch writes, a move between folders,
 * lookups by id, GUID, folder and name, or restore path, and paged lists for jobs and sharing.
 * Every write carries RemoveCache on "Documents", and the single and batch add, remove and update
 * also carry ChangesMade. Most reads carry GenerateKey, in "Documents" or, for the three sharing
 * lists, in "AuxDocuments".
 */
using Galnoras;

using Galnoras.Data;
using Galnoras.Common;

namespace Galnoras.Core
{
    public interface IDocumentRepository : IRepository<Document>
    {

        [ChangesMade(typeof(Document))]
        [RemoveCache("Documents", false)]
        bool AddDocument(Document document);

        [ChangesMade(typeof(Document))]
        [RemoveCache("Documents", false)]
        bool RemoveDocument(Document document);

        [ChangesMade(typeof(Document))]
        [RemoveCache("Documents", false)]
        bool UpdateDocument(Document document);

        [ChangesMade(typeof(Document))]
        [RemoveCache("Documents", false)]
        bool AddDocuments(Document[] documents);

        [ChangesMade(typeof(Document))]
        [RemoveCache("Documents", false)]
        bool RemoveDocuments(Document[] document);

        [ChangesMade(typeof(Document))]
        [RemoveCache("Documents", false)]
        bool UpdateDocuments(Document[] document);

        /// <summary>
        /// MoveDocuments is the one write without ChangesMade, and it takes only the source and
        /// destination folder ids.
        /// </summary>
        [RemoveCache("Documents", false)]
        bool MoveDocuments(decimal srcFolderId, decimal dstFolderId);

        /// <summary>
        /// The decimal-id and string-GUID overloads use the same GenerateKey format,
        /// "GetDocument_{0}".
        /// </summary>
        [GenerateKey("Documents", "GetDocument_{0}")]
        Galnoras.Data.Document GetDocument(decimal id);

        [GenerateKey("Documents", "GetDocument_{0}")]
        Galnoras.Data.Document GetDocument(string guid);

        [GenerateKey("Documents", "GetDocument_{0}_{1}", true)]
        Galnoras.Data.Document GetDocument(decimal folderId, string name);

        [GenerateKey("Documents", "GetDocumentFromTrash_{0}_{1}", true)]
        Galnoras.Data.Document GetDocumentByRestorePath(long userId, string path);

        /// <summary>
        /// These three array queries carry no GenerateKey.
        /// </summary>
        Galnoras.Data.Document[] GetDocuments(decimal[] ids);
        Galnoras.Data.Document[] GetJobDocuments(decimal jobId);
        Galnoras.Data.Document[] GetJobInDocuments(decimal jobId);

        [GenerateKey("Documents", "GetJobOutDocuments_{0}_{1}", true)]
        Galnoras.Data.Document[] GetJobOutDocuments(decimal jobId, decimal? parentDocumentId);

        /// <summary>
        /// Each GenerateKey format here has one placeholder per parameter: four for path, userId,
        /// orderBy and orderAsc, and seven for GetJobsDocuments below.
        /// </summary>
        [GenerateKey("Documents", "GetDocumentsByPath_{0}_{1}_{2}_{3}", true)]
        Galnoras.Data.Document[] GetDocumentsByPath(string path, long userId, string orderBy = null, bool orderAsc = true);

        /// <summary>
        /// actions and excludeActions both default to JobActions.Undefined, orderBy to null and
        /// orderAsc to true.
        /// </summary>
        [GenerateKey("Documents", "GetJobsDocuments_{0}_{1}_{2}_{3}_{4}_{5}_{6}", true)]
        PagedResult<Galnoras.Data.Document> GetJobsDocuments(long userId, int index, int count, JobActions actions = JobActions.Undefined, JobActions excludeActions = JobActions.Undefined, string orderBy = null, bool orderAsc = true);

        /// <summary>
        /// All three sharing lists default index to 0 and count to -1. Their GenerateKey group is
        /// "AuxDocuments", the same name that IDocumentUserRepository and IDocumentUserService pass
        /// to RemoveAppKeys.
        /// </summary>
        [GenerateKey("AuxDocuments", "GetSharedDocuments_{0}_{1}_{2}_{3}_{4}", true)]
        PagedResult<Galnoras.Data.Document> GetSharedDocuments(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true);

        [GenerateKey("AuxDocuments", "GetDocumentsSharedByUser_{0}_{1}_{2}_{3}_{4}", true)]
        PagedResult<Galnoras.Data.Document> GetDocumentsSharedByUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true);

        [GenerateKey("AuxDocuments", "GetDocumentsSharedWithUser_{0}_{1}_{2}_{3}_{4}", true)]
        PagedResult<Galnoras.Data.Document> GetDocumentsSharedWithUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true);

        [GenerateKey("Documents", "GetJobInDocuments_{0}_{1}", true)]
        DataSource[] GetJobDocumentDataSources(decimal jobId, decimal docId);

    }
}
