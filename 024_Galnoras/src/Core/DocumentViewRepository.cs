/*
 * Reads document view records from the IWelletraDb context: a user's history, per-document lists,
 * single lookups, and counts that can be limited to views at or after a given time. Each query
 * runs inside its own try block, so database failures surface as the core exception type. The user
 * history is paged in memory after the whole list, with duplicates removed and sorted by date, has
 * been loaded.
 */
namespace Galnoras.Core
{
    using Galnoras.Data;
    using System;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Entity Framework queries over view records. Each DataException is rethrown as
    /// GalnorasCoreException, with the original kept as the inner exception.
    /// </summary>
    public class DocumentViewRepository : EntitiesRepository<Galnoras.Data.DocumentView>, IDocumentViewRepository
    {
        public DocumentViewRepository(IWelletraDb context) : base(context)
        {
        }

        /// <summary>
        /// startIndex is zero-based. A negative pageSize means no limit. A negative startIndex
        /// makes GetRange throw ArgumentOutOfRangeException, which the catch below does not wrap.
        /// </summary>
        public Galnoras.Data.DocumentView[] GetUserDocumentViews(long userId, int startIndex, int pageSize)
        {
            try
            {
                // This list is ordered oldest first, unlike GetDocumentViews, which returns the
                // newest first. Distinct removes repeated entities before ordering, and ToList
                // loads every matching view.
                var documentViews = (_context.Users.Where(p => p.Id == userId).SelectMany(p => p.DocumentViews)).
                    Distinct().OrderBy(p=>p.ViewedOn).ToList ();
                var documentViewsCount = documentViews.Count;

                // Example: with 25 views, startIndex 20 and pageSize 10 give GetRange(20, min(5,
                // 10)), which is 5 items. A pageSize of -1 also returns those 5. A startIndex of
                // 25 or more returns an empty array.
                return documentViewsCount > startIndex ? documentViews.GetRange(startIndex,
                    Math.Min(documentViewsCount - startIndex, pageSize >= 0 ? pageSize : Int32.MaxValue)). ToArray()
                    : new Galnoras.Data.DocumentView[0];
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961915509), ex);
            }
        }

        public Galnoras.Data.DocumentView[] GetDocumentViews(decimal documentId)
        {
            try
            {
                return _context.DocumentViews.Where(p => p.DocumentId == documentId).OrderByDescending(p=>p.ViewedOn).
                    ToArray();
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961915400), ex);
            }

        }

        public Galnoras.Data.DocumentView GetDocumentView(long userId, decimal documentId)
        {
            try
            {
                // Returns this user's most recent view of the document, or null when there is
                // none.
                return _context.DocumentViews.Where(p => p.DocumentId == documentId && p.UserId == userId)
                    .OrderByDescending(p => p.ViewedOn).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961915484), ex);
            }
        }

        public Galnoras.Data.DocumentView GetDocumentView(decimal documentId)
        {
            try
            {
                // No ordering is applied, so when several views match, the database decides which
                // one is returned; the result is null when none match.
                return _context.DocumentViews.Where(p => p.DocumentId == documentId).FirstOrDefault();            
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961916044), ex);
            }
        }

        public Galnoras.Data.DocumentView FindDocumentView(string guid)
        {
            try
            {
                return _context.DocumentViews.Where(p => p.Guid == guid).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961916091), ex);
            }
        }

        public int GetDocumentViewsCount(decimal documentId, DateTime? since = null)
        {
            try
            {                
                // A null since counts every view of the document; otherwise only views with
                // ViewedOn at or after since are counted.
                return _context.DocumentViews.Count(p => p.DocumentId == documentId &&
                    (since == null || p.ViewedOn >= since));
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961915434), ex);
            }
        }

        public int GetDocumentViewsCount(string documentGuid, DateTime? since = null)
        {
            try
            {
                // The document is found by its Guid through a join on DocumentId, so an unknown
                // Guid gives a count of zero.
                return
                    _context.DocumentViews.Join(
                        _context.Documents, dv => dv.DocumentId, d => d.Id, (dv, d) => new { dv, d })
                        .Where(p => p.d.Guid == documentGuid && (since == null || p.dv.ViewedOn >= since))
                        .Select(p => p.dv).Count();
            }
            catch (DataException ex)
            {
                throw new Galnoras.Core.Exceptions.GalnorasCoreException(global::ResourceStrings.ajk(-1961916119), ex);
            }
        }
    }   
}
