using System;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Auxiliary;

namespace Galnoras.Core
{
    /// <summary>
    /// Service for document data objects
    /// </summary>
    public class DocumentService : ServiceBase<IDocumentRepository>, IDocumentService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentService"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public DocumentService(IDocumentRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Add document.
        /// </summary>
        /// <param name="document">Document object.</param>
        /// <returns>TRUE if operation is successful.</returns>
        /// <exception cref="GalnorasCoreException">If error occurred while updating entity DataStorage</exception>
        public bool AddDocument(Document document)
        {
            // Null is rejected here, so the repository never receives a null document. Its result
            // is returned unchanged.
            Throw.IfNull(document, "document");

            return _repository.AddDocument(document);
        }

        /// <summary>
        /// Remove document.
        /// </summary>
        /// <param name="document">Document object.</param>
        /// <returns>TRUE if operation is successful.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public bool RemoveDocument(Document document)
        {
            Throw.IfNull(document, "document");

            return _repository.RemoveDocument(document);
        }

        /// <summary>
        /// Update document.
        /// </summary>
        /// <param name="document">Document object.</param>
        /// <returns>
        /// TRUE if operation is successful.
        /// </returns>
        public bool UpdateDocument(Document document)
        {
            Throw.IfNull(document, "document");

            return _repository.UpdateDocument(document);
        }

        /// <summary>
        /// Adds the documents.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>
        /// TRUE if operation is successful.
        /// </returns>
        public bool AddDocuments(Document[] documents)
        {
            // Only the array reference is checked. An empty array or null elements reach the
            // repository as given.
            Throw.IfNull(documents, "documents");

            return _repository.AddDocuments(documents);
        }

        /// <summary>
        /// Updates the documents.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>
        /// TRUE if operation is successful.
        /// </returns>
        public bool UpdateDocuments(Document[] documents)
        {
            // Only the array reference is checked. Empty arrays and null elements are passed
            // through.
            Throw.IfNull(documents, "documents");

            return _repository.UpdateDocuments(documents);
        }

        /// <summary>
        /// Removes the Documents.
        /// </summary>
        /// <param name="documents">The Documents.</param>
        /// <returns>
		/// TRUE if operation is successful.
        /// </returns>
        public bool RemoveDocuments(Document[] documents)
        {
            // Only the array reference is checked. Empty arrays and null elements are passed
            // through.
            Throw.IfNull(documents, "documents");

            return _repository.RemoveDocuments(documents);
        }

        /// <summary>
        /// Moves documents.
        /// </summary>
        /// <param name="srcFolderId">The source folder identifier.</param>
        /// <param name="dstFolderId">The destination folder identifier.</param>
        /// <returns>
        /// TRUE if operation is successful.
        /// </returns>
        public bool MoveDocuments(decimal srcFolderId, decimal dstFolderId)
        {
            // Both folder ids must be greater than zero, or this throws before the repository is
            // called. Equal source and destination ids pass these checks.
            Throw.IfNotGreater(srcFolderId, 0, "srcFolderId");
            Throw.IfNotGreater(dstFolderId, 0, "dstFolderId");

            return _repository.MoveDocuments(srcFolderId, dstFolderId);
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <param name="id">Document identifier.</param>
        /// <returns>Document object.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public Document GetDocument(decimal id)
        {
            Throw.IfNotGreater(id, 0, "id");

            return _repository.GetDocument(id);
        }

        /// <summary>
        /// Gets the documents.
        /// </summary>
        /// <param name="ids">The documents identifiers..</param>
        /// <returns>Document array.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public Document[] GetDocuments(decimal[] ids)
        {
            // Only the array is null-checked. An empty or duplicate-containing id array goes to
            // the repository unchanged.
            Throw.IfNull(ids, "ids");

            return _repository.GetDocuments(ids);
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <param name="guid">Document GUID identifier.</param>
        /// <returns>Document object.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public Document GetDocument(string guid)
        {
            // Only null is rejected. The guid's format is not checked here.
            Throw.IfNull(guid, "guid");

            return _repository.GetDocument(guid);
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <param name="folderId">The folder identifier.</param>
        /// <param name="name">Name of the document.</param>
        /// <returns>Found document object.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public Document GetDocument(decimal folderId, string name)
        {
            Throw.IfNotGreater(folderId, 0, "folderId");
            // folderId must be positive. name is only checked for null, not for length or content.
            Throw.IfNull(name, "name");

            return _repository.GetDocument(folderId, name);
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="path">Document restore path.</param>
        /// <returns>
        /// Found object.
        /// </returns>
        public Document GetDocumentFromTrash(long userId, string path)
        {
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNull(path, "path");

            // The lookup goes by the document's restore path for this user, not by its current
            // folder.
            return _repository.GetDocumentByRestorePath(userId, path);
        }

        /// <summary>
        /// Gets the documents.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns>
        /// Found documents.
        /// </returns>
        public Document[] GetJobDocuments(decimal jobId)
        {
            Throw.IfNotGreater(jobId, 0, "jobId");

            return _repository.GetJobDocuments(jobId);
        }

        /// <summary>
        /// Gets the job in documents.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns>
        /// Found documents.
        /// </returns>
        public Document[] GetJobInDocuments(decimal jobId)
        {
            Throw.IfNotGreater(jobId, 0, "jobId");

            return _repository.GetJobInDocuments(jobId);
        }

        /// <summary>
        /// Gets the job out documents.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="parentDocumentId">The parent document identifier.</param>
        /// <returns>
        /// Found documents.
        /// </returns>
        public Document[] GetJobOutDocuments(decimal jobId, decimal? parentDocumentId)
        {
            Throw.IfNotGreater(jobId, 0, "jobId");

            // parentDocumentId may be null and is passed on unchecked. Only jobId must be
            // positive.
            return _repository.GetJobOutDocuments(jobId, parentDocumentId);
        }

        /// <summary>
        /// Gets the documents by path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="orderBy">The order by.</param>
        /// <returns></returns>
        public Document[] GetDocumentsByPath(
            string path,
            long userId,
            string orderBy = null,
            bool orderAsc = true)
        {
            Throw.IfNull(path, "path");
            Throw.IfNotGreater(userId, 0, "userId");

            // A null orderBy is allowed and passed through with orderAsc. The repository decides
            // the default ordering.
            return _repository.GetDocumentsByPath(path, userId, orderBy, orderAsc);
        }

        /// <summary>
        /// Gets the document data sources.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="docId">The document identifier.</param>
        /// <returns>
        /// Found data sources.
        /// </returns>
        public DataSource[] GetJobDocumentDataSources(decimal jobId, decimal docId)
        {
            // Both the job id and the document id must be greater than zero.
            Throw.IfNotGreater(jobId, 0, "jobId");
            Throw.IfNotGreater(docId, 0, "docId");

            return _repository.GetJobDocumentDataSources(jobId, docId);
        }

        /// <summary>
        /// Gets the jobs documents.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="actions">The actions.</param>
        /// <param name="excludeActions">The exclude actions</param>
        /// <param name="orderBy">The order by.</param>
        /// <param name="index">Start index.</param>
        /// <param name="count">Number of documents to return.</param>
        /// <returns>
        /// Paged result.
        /// </returns>
        public PagedResult<Document> GetJobsDocuments(long userId, int index, int count, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None, string orderBy = null, bool orderAsc = true)
        {
            // Out-of-range paging values are normalised before the repository call. A negative
            // index becomes 0. A count of zero or less becomes int.MaxValue, which means no page
            // limit. For example, index -5 with count 0 asks for everything from the first item.
            return _repository.GetJobsDocuments(userId, index > 0 ? index : 0, count > 0 ? count : int.MaxValue, actions, excludeActions, orderBy, orderAsc);
        }

        /// <summary>
        /// Gets documents that was shared by another user
        /// </summary>
        /// <param name="userId">User ID.</param>
        /// <param name="index">Index of first item to return.</param>
        /// <param name="count">Count of items to return.</param>
        /// <param name="orderBy">Property name to order by.</param>
        /// <param name="orderAsc">Whether order ascending.</param>
        /// <returns>Paged result with documents that was shared.</returns>
        public PagedResult<Document> GetSharedDocuments(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true)
        {
            // Same paging rule as GetJobsDocuments. With the defaults (index 0, count -1) the
            // repository gets index 0 and count int.MaxValue, so all shared documents are
            // returned. userId is passed on as given.
            return _repository.GetSharedDocuments(userId, index > 0 ? index : 0, count > 0 ? count : int.MaxValue, orderBy, orderAsc);
        }

        /// <summary>
        /// Gets the documents that specified user have shared.
        /// </summary>
        /// <param name="userId">User ID.</param>
        /// <param name="index">Index of first item to return.</param>
        /// <param name="count">Count of items to return.</param>
        /// <param name="orderBy">The order by.</param>
        /// <param name="orderAsc">If true - order ascending.</param>
        /// <returns>Paged result with documents that was shared.</returns>
        public PagedResult<Document> GetDocumentsSharedByUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true)
        {
            // Same paging rule: a negative index becomes 0, and a count of zero or less becomes
            // int.MaxValue.
            return _repository.GetDocumentsSharedByUser(userId, index > 0 ? index : 0, count > 0 ? count : int.MaxValue, orderBy, orderAsc);
        }

        /// <summary>
        /// Gets the documents that was shared with specified user.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <param name="index">Index of first item to return.</param>
        /// <param name="count">Count of items to return.</param>
        /// <param name="orderBy">The order by.</param>
        /// <param name="orderAsc">If true - order ascending.</param>
        /// <returns>Paged result with documents that was shared.</returns>
        public PagedResult<Document> GetDocumentsSharedWithUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true)
        {
            // Same paging rule: a negative index becomes 0, and a count of zero or less becomes
            // int.MaxValue.
            return _repository.GetDocumentsSharedWithUser(userId, index > 0 ? index : 0, count > 0 ? count : int.MaxValue, orderBy, orderAsc);
        }
    }
}
