using System;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Auxiliary;

namespace Galnoras.Core
{
    /// <summary>
    /// Service for DocumentUser data objects
    /// </summary>
    public class DocumentUserService : ServiceBase<IDocumentUserRepository>, IDocumentUserService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUserService"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public DocumentUserService(IDocumentUserRepository repository)
            : base(repository)
        {
        }

        #region IDocumentUserService implementation

        /// <summary>
        /// Add document user.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <param name="userId">User ID.</param>
        /// <returns>TRUE if entry was added.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public bool AddDocumentUser(decimal documentId, long userId)
        {
            // Both ids must be greater than zero. They are checked before any entity is built.
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNotGreater(documentId, 0, "documentId");

            // AssignedDate takes the server's local time from DateTime.Now, not UTC.
            var entry = new DocumentUser
            {
                DocumentId = documentId,
                UserId = userId,
                AssignedDate = DateTime.Now
            };

            // No lookup for an existing pairing is done before adding.
            return _repository.Add(entry);
        }

        /// <summary>
        /// Gets the document user.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Found entry.</returns>
        public DocumentUser GetDocumentUser(decimal documentId, long userId)
        {
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNotGreater(documentId, 0, "documentId");

            return _repository.GetDocumentUser(documentId, userId);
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
            // No argument check here. A null documentUser is rejected by the repository with
            // ArgumentNullException.
            return _repository.UpdateDocumentUser(documentUser);
        }

        /// <summary>
        /// Remove document user.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <param name="userId">User ID.</param>
        /// <returns>TRUE if entry was removed.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public bool RemoveDocumentUser(decimal documentId, long userId)
        {
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNotGreater(documentId, 0, "documentId");

            // Returns true when no such pairing exists, since the repository treats a missing
            // entry as removed.
            return _repository.RemoveDocumentUser(documentId, userId);
        }

        /// <summary>
        /// Remove document user.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <returns>TRUE if entries was removed.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public bool RemoveDocumentUsers(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");

            // Returns true when the document has no entries.
            return _repository.RemoveDocumentUsers(documentId);
        }

        /// <summary>
        /// Gets document owner.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <returns>Document owner.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public User GetDocumentOwner(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");

            // The document id must be positive before the owner lookup.
            return _repository.GetDocumentOwner(documentId);
        }

        /// <summary>
        /// Gets document sharers. Document exchange.
        /// </summary>
        /// <param name="documentId">Document ID.</param>
        /// <returns>Sharers array.</returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public User[] GetDocumentSharers(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");

            // The document id must be positive. An empty array means nobody shares the document.
            return _repository.GetDocumentSharers(documentId);
        }

        #endregion
    }
}
