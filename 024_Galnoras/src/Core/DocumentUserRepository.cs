using System;
using System.Data;
using System.Linq;
using Galnoras.Data;
using System.Data.Objects;
using System.Linq.Expressions;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// DocumentUser repository implementation
    /// </summary>
    public class DocumentUserRepository : EntitiesRepository<DocumentUser>, IDocumentUserRepository
    {
        /// <summary>
        /// Inatializes a new instance of the <see cref="DocumentUserRepository"/> class.
        /// </summary>
        /// <param name="context">WelleTra data context to work with.</param>
        public DocumentUserRepository(IWelletraDb context)
            : base(context)
        {
        }

        #region IDocumentUserRepository implementation

        /// <summary>
        /// Remove document user.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <param name="userId">User ID.</param>
        /// <returns>TRUE if entry was removed.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public bool RemoveDocumentUser(decimal documentId, long userId)
        {
            try
            {
                var entry = _objectSet.FirstOrDefault(du => du.DocumentId == documentId && du.UserId == userId);
                // A missing pairing counts as success, so removing the same pairing twice returns
                // true both times.
                return entry == null || Remove(entry);
            }
            catch (DataException ex)
            {
                // DataException is wrapped so callers only need to catch GalnorasCoreException.
                throw new GalnorasCoreException("Error updating document entity.", ex);
            }
        }

        /// <summary>
        /// Remove document user.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <returns>TRUE if entries was removed.</returns>
        public bool RemoveDocumentUsers(decimal documentId)
        {
            bool result = true;
            // Rows are copied with ToArray before removal, so the query is not enumerated while
            // the set changes. Remove is evaluated before "&& result", so every row is removed
            // even after one fails. The result is false if any removal failed, and true when no
            // rows match.
            Array.ForEach(_objectSet.Where(du => du.DocumentId == documentId).ToArray(), du => result = Remove(du) && result);
            return result;
        }

        /// <summary>
        /// Gets document sharers. Document exchange.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <returns>Sharers array.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public User[] GetDocumentSharers(decimal documentId)
        {
            try
            {
                // This is an inner join, so an entry whose user row is missing is left out. An
                // empty array is returned when the document has no entries.
                return (from du in _context.DocumentUsers
                        join u in _context.Users on du.UserId equals u.Id
                        where du.DocumentId == documentId
                        select u).ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error get document sharers entity.", ex);
            }
        }

        /// <summary>
        /// Gets the document user.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Found entry.</returns>
        public DocumentUser GetDocumentUser(decimal documentId, long userId)
        {
            try
            {
                // Returns null when the pairing does not exist.
                return _context.DocumentUsers.Where(du => du.DocumentId == documentId && du.UserId == userId).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error updating document entity.", ex);
            }
        }

        /// <summary>
        /// Update document user.
        /// </summary>
        /// <param name="documentUser">Document User object.</param>
        /// <returns>TRUE if entry was updated.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        /// <exception cref="System.ArgumentNullException">If documentUser parameter is null.</exception>
        public bool UpdateDocumentUser(DocumentUser documentUser)
        {
            // This is the only null guard on the update path, because the service passes
            // documentUser straight through.
            if (documentUser == null)
            {
                throw new ArgumentNullException("documentUser");
            }

            try
            {
                return Update(documentUser);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error updating documentUser entity.", ex);
            }
        }

        #endregion
    }
}
