/*
 * Wraps Document persistence and queries over a shared data context: basic add, remove, update and
 * lookup go through the inherited repository members, while job, folder, sharing and data-source
 * lookups build LINQ queries over the context's sets. Most public methods catch DataException and
 * rethrow it as GalnorasCoreException with a message naming the operation. Job lookups copy
 * per-job values such as output formats and paths onto the returned Document objects after the
 * query has run. The shared-document methods return PagedResult, whose Count is the total before
 * Skip and Take are applied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galnoras.Auxiliary;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Repository for Document entities. Data-layer failures surface as GalnorasCoreException with
    /// the DataException kept as the inner exception.
    /// </summary>
    public class DocumentRepository : EntitiesRepository<Document>, IDocumentRepository
    {
        /// <summary>
        /// The context is handed to the base repository, which exposes it here as _context and the
        /// Document set as _objectSet.
        /// </summary>
        public DocumentRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        public bool AddDocument(Document document)
        {
            // A null argument is rejected before any data access, so it surfaces as
            // ArgumentNullException rather than GalnorasCoreException.
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            try
            {
                // Returns whatever the inherited Add reports; only a DataException is translated,
                // and other exception types pass through unchanged.
                return Add(document);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't add document into db", ex);
            }
        }

        public bool AddDocuments(Document[] documents)
        {
            if (documents == null)
            {
                throw new ArgumentNullException("document");
            }

            try
            {
                // The cast selects the base overload that takes a sequence, so the array is
                // handled as a batch rather than as a single entity.
                return Add((IEnumerable<Document>)documents);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't add documents into db", ex);
            }
        }

        public bool RemoveDocument(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            try
            {
                return Remove(document);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't remove document from db", ex);
            }
        }

        public bool RemoveDocuments(Document[] documents)
        {
            if (documents == null)
            {
                throw new ArgumentNullException("document");
            }

            try
            {
                // The cast picks the sequence overload of the inherited Remove.
                return Remove((IEnumerable<Document>)documents);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't remove documents from db", ex); 
            }
        }

        public bool UpdateDocument(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            try
            {
                return Update(document);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(
                    "Can't update document in db", ex);
            }
        }

        public bool UpdateDocuments(Document[] documents)
        {
            if (documents == null)
            {
                throw new ArgumentNullException("document");
            }

            try
            {
                // The cast picks the sequence overload of the inherited Update.
                return Update((IEnumerable<Document>)documents);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(
                    "Can't update documents in db", ex);
            }
        }

        public bool MoveDocuments(decimal srcFolderId, decimal dstFolderId)
        {
            try
            {
                // The source id is cast to decimal? because FolderId is nullable, so documents
                // with no folder never match. Neither folder id is checked to exist.
                foreach (var doc in _objectSet.Where(x => x.FolderId == (decimal?)srcFolderId))
                {
                    doc.FolderId = dstFolderId;
                }
                // The reassigned folder ids are only saved by this Commit; the method returns true
                // whenever Commit does not throw, including when no document matched.
                Commit();
                return true;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't move documents in db", ex);
            }
        }

        public Document GetDocument(decimal id)
        {
            // Unlike its overloads, this lookup calls the inherited Get directly, without a try
            // block here.
            return Get(id);
        }

        public Document GetDocument(string guid)
        {
            if (guid == null)
            {
                throw new ArgumentNullException("guid");
            }

            try
            {
                // Returns null when no document has this Guid; if several match, the first one the
                // query yields is returned.
                return _objectSet.Where(x => x.Guid == guid).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get document from db", ex);
            }
        }

        public Document GetDocument(decimal folderId, string name)
        {
            try
            {
                // Matches on folder and name together and returns null when nothing matches.
                return _objectSet.Where(x => x.FolderId == (decimal?)folderId && x.Name == name).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get folder in db", ex);
            }
        }

        public Document GetDocumentByRestorePath(long userId, string path)
        {
            try
            {
                // Joins folders to documents on the folder id so the owner's id, which lives on
                // the folder, can filter documents by their RestorePath. The first match is
                // returned, or null when none exists.
                var obj = _context.Folders.Join(_context.Documents,
                    x => (decimal?)x.Id,
                    x => x.FolderId,
                    (f, d) => new { f, d })
                    .Where(x => x.f.UserId == userId && x.d.RestorePath == path)
                    .Select(x => x.d);

                return obj.FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get folder in db", ex);
            }
        }


        public Document[] GetJobDocuments(decimal jobId)
        {
            try
            {
                // Follows the link rows to their documents without filtering on IsOutput, so both
                // the input and the output documents of the job are returned.
                var query = this._context.JobDocuments.Where(x => x.JobId == jobId).Select(x => x.Document);
                return query.ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get documents by jobId db", ex);
            }
        }

        public Document[] GetJobInDocuments(decimal jobId) {
            try {
                // A link row whose IsOutput is null counts as an input. Formats fall back to the
                // job's OutputFormats when the link row has none; for example, a null row value
                // with job formats set yields the job's formats.
                var query = this._context.Jobs
                    .Join(this._context.JobDocuments, x => x.Id, x => x.JobId, (j, jd) => new {j = j, jd = jd})
                    .Where(x => x.j.Id == jobId && !(x.jd.IsOutput ?? false))
                    .Select(x =>
                            new {
                                    Document = x.jd.Document,
                                    Formats = x.jd.OutputFormats ?? x.j.OutputFormats,
                                    Path = x.jd.OutputPath,
                                    JobId = jobId,
                                    ProcessedOn = x.j.RequestedTime,
                                    Actions = x.j.ActionsMask
                                }
                    );

                // The query is materialised first so the extra values can be written onto the
                // loaded Document objects rather than into the query.
                var list = query.ToList();
                list.ForEach(x =>
                                 {
                                     // These assignments attach job-specific values to each
                                     // returned Document, so the same document carries different
                                     // values depending on the job it was loaded through.
                                     x.Document.OutputFormats = x.Formats;
                                     x.Document.OutputPath = x.Path;
                                     x.Document.JobId = x.JobId;
                                     x.Document.ProcessedOn = x.ProcessedOn;
                                     x.Document.JobActions = x.Actions;
                                 });
                return list.Select(x => x.Document).ToArray();
            }
            catch (DataException ex) {
                throw new GalnorasCoreException("Can't get out documents by jobId db", ex);
            }
        }

        public Document[] GetJobOutDocuments(decimal jobId, decimal? parentDocumentId) {
            try {
                // A null parentDocumentId returns every output of the job; otherwise only the
                // outputs whose OriginalDocumentId equals that id.
                var query = this._context.JobDocuments.Where(x => x.JobId == jobId 
                    && (x.IsOutput ?? false)
                    && (parentDocumentId == null || x.OriginalDocumentId == parentDocumentId))
                    .Select(x =>
                            new {
                                Document = x.Document,
                                Formats = x.OutputFormats,
                                Path = x.OutputPath
                            }
                    );

                // Materialised before copying the link row's formats and path onto each Document.
                var list = query.ToList();
                list.ForEach(x =>
                {
                    x.Document.OutputFormats = x.Formats;
                    x.Document.OutputPath = x.Path;
                });
                return list.Select(x => x.Document).ToArray();
            }
            catch (DataException ex) {
                throw new GalnorasCoreException("Can't get out documents by jobId db", ex);
            }
        }

        public Document[] GetDocumentsByPath(string path, long userId, string orderBy = null, bool orderAsc = true)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            try
            {
                // Selects documents whose folder belongs to the user and has exactly the given
                // path.
                var query = _context.Documents
                    .Join(_context.Folders,
                          d => (decimal?)d.FolderId,
                          f => (decimal?)f.Id,
                          (d, f) => new { d = d, f = f })
                          .Where(x => x.f.UserId == userId && x.f.Path == path)
                          .Select(x => x.d);
                // Since null was rejected above, this branch runs only for an empty path. It adds
                // documents shared with the user through DocumentUsers whose folder path is also
                // empty; Union also drops documents that appear in both parts.
                if (string.IsNullOrEmpty(path))
                {
                    var queryUser = query
                        .Union(
                        (from d in _context.Documents
                         join u in _context.DocumentUsers on d.Id equals u.DocumentId
                         join f in _context.Folders on d.FolderId equals (decimal?)f.Id
                         where u.UserId == userId && f.Path == path
                         select d));

                    query = queryUser;
                }
                if (!string.IsNullOrEmpty(orderBy))
                {
                    // The string-based OrderBy overload sorts by the member named in orderBy;
                    // without it, no ordering is applied.
                    query = query.OrderBy(orderBy, orderAsc);
                }
                return query.ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get files from db", ex);
            }
        }

        public DataSource[] GetJobDocumentDataSources(decimal jobId, decimal docId) {

            try {
                // Returns the data sources linked to this document within this job, or an empty
                // array when there are none.
                var q = this._context.DataSources
                    .Join(this._context.JobDocumentDataSources, d => d.Id, d => d.DataSourceId, (s, d) => new {s, d})
                    .Where(x => x.d.DocumentId == docId && x.d.JobId == jobId)
                    .Select(x => x.s);
                var res = q.ToArray();

                return res;
            }
            catch (Exception ex) {
                throw new GalnorasCoreException("Can't get job document datasources from documentId, jobId", ex);
            }
        }

        public bool HasJobDocumentDataSource(decimal jobId, decimal docId) {
            try {
                // Tests for at least one link row between the document and the job, without
                // loading any data sources.
                var q = this._context.JobDocumentDataSources.Any(d => d.DocumentId == docId && d.JobId == jobId);
                return q;
            }
            catch (Exception ex) {
                throw new GalnorasCoreException("Can't check for document datasources", ex);
            }            
        }

        public PagedResult<Document> GetSharedDocuments(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true) {
            try {
                // Lists documents shared with the user whose sharing status is not Deleted, with a
                // null status treated as 0, and whose Access equals 1. Results are newest
                // assignment first.
                var obj = this._context.DocumentUsers.Join(this._context.Documents,
                                        du => du.DocumentId,
                                        d => d.Id,
                                        (du, d) => new {du, d})
                          .Where(x => x.du.UserId == userId
                                 && (x.du.Status ?? 0) != (byte) FolderStatus.Deleted
                                 && x.d.Access == 1)
                          .OrderByDescending(x => x.du.AssignedDate)
                          .Select(x => x.d);

                // When a member name is given, the string-based OrderBy is applied on top of the
                // date ordering.
                if (!string.IsNullOrEmpty(orderBy)) {
                    obj = obj.OrderBy(orderBy, orderAsc);                    
                }

                var ret = new PagedResult<Document>();
                // Count is the total before paging, so callers can compute page totals.
                ret.Count = obj.Count();
                // A negative count means no limit: with index 20 and count -1 everything from the
                // 21st item on is returned, while count 10 returns the 21st to the 30th items.
                ret.Entities = (count < 0 ? obj.Skip(index) : obj.Skip(index).Take(count)).ToArray();
                return ret;
            }
            catch (DataException ex) {
                throw new GalnorasCoreException("Can't get files from db", ex);
            }
        }

        public Galnoras.Common.PagedResult<Document> GetDocumentsSharedByUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true)
        {
            try
            {
                // Passing true selects documents in folders owned by the user with Access equal to
                // 1. The helper has no catch of its own, so its DataException is translated here.
                var pagedResult = GetDocumentSharedBy(userId, true, true, index, count, orderBy, orderAsc);
                return pagedResult;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get files from db", ex);
            }
        }

        public Galnoras.Common.PagedResult<Document> GetDocumentsSharedWithUser(long userId, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true)
        {
            try
            {
                // Passing false selects documents shared with the user through DocumentUsers; the
                // true searchInFolder argument limits these to rows whose status is 0 or null.
                var pagedResult = GetDocumentSharedBy(userId, false, true, index, count, orderBy, orderAsc);
                return pagedResult;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Can't get files from db", ex);
            }
        }

        /// <summary>
        /// isSharedFolder chooses the source: true looks at documents in folders the user owns,
        /// false at DocumentUsers rows for the user. searchInFolder only affects the false branch.
        /// </summary>
        private Galnoras.Common.PagedResult<Document> GetDocumentSharedBy(long userId, bool isSharedFolder, bool searchInFolder, int index = 0, int count = -1, string orderBy = null, bool orderAsc = true) {
            
            IQueryable<Document> obj;
            // Null Status and Access values count as 0, so a row with a null status is kept, while
            // a row with a null Access is dropped.
            if (!isSharedFolder) {
                obj = this._context.DocumentUsers.Join(this._context.Documents,
                                        du => du.DocumentId,
                                        d => d.Id,
                                        (du, d) => new { du, d })
                          .Where(x => x.du.UserId == userId 
                              && (x.du.Status ?? 0) != (byte)FolderStatus.Deleted
                              && (!searchInFolder || (x.du.Status ?? 0) == 0)
                              && (x.d.Access ?? 0) == 1)
                          .Select(x => x.d);
            }
            else {
                // The folder id is cast to decimal? to match the nullable FolderId, so documents
                // with no folder are left out.
                obj = this._context.Folders.Join(this._context.Documents,
                                                           f => (decimal?)f.Id,
                                                           d => d.FolderId,
                                                           (f, d) => new { f, d })
                                             .Where(x => x.f.UserId == userId 
                                                    && (x.d.Access ?? 0) == 1 )
                                             .Select(x => x.d);
            }

            if (!string.IsNullOrEmpty(orderBy)) {
                obj = obj.OrderBy(orderBy, orderAsc);
            }
            else {
                // Without a requested order, the results are sorted by Id so that Skip and Take
                // always work on the same sequence.
                obj = obj.OrderBy(x => x.Id);
            }

            var ret = new PagedResult<Document>();
            // The total is counted before paging; a negative count returns everything from index
            // on.
            ret.Count = obj.Count();
            ret.Entities = (count < 0 ? obj.Skip(index) : obj.Skip(index).Take(count)).ToArray();
            return ret;
        }
    }
}
