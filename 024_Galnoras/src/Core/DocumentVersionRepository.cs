using System;
using System.Data;
using System.Linq;
using Galnoras.Data;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// DocumentVersion repository implementation
    /// </summary>
    public class DocumentVersionRepository : EntitiesRepository<DocumentVersion>, IDocumentVersionRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentVersionRepository"/> class.
        /// </summary>
        /// <param name="context">WelleTra data context to work with.</param>
        public DocumentVersionRepository(IWelletraDb context)
            : base(context)
        {
        }

        #region IDocumentVersionRepository implementations

        /// <summary>
        /// Gets the document head version.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <returns>
        /// Head document version.
        /// </returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public DocumentVersion GetDocumentHeadVersion(decimal documentId)
        {
            try
            {
                // The highest Version value wins. For example, versions 1, 2 and 3 give version 3.
                // Returns null when the document has no versions.
                var result = _objectSet.Where(dv => dv.DocumentId == documentId)
                    .OrderByDescending(dv => dv.Version).FirstOrDefault();

                return result;
            }
            catch (DataException ex)
            {
                // Database errors reach callers only as GalnorasCoreException.
                throw new GalnorasCoreException("Error get head document version entity.", ex);
            }
        }

        /// <summary>
        /// Gets the document versions.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <returns>
        /// Document versions.
        /// </returns>
        /// <exception cref="GalnorasCoreException">If you have database errors.</exception>
        public DocumentVersion[] GetDocumentVersions(decimal documentId)
        {
            try
            {
                // No ordering is applied, so the array order is whatever the store returns. The
                // array is empty when there are no versions.
                var q = from dv in _objectSet
                        where dv.DocumentId == documentId
                        select dv;
                return q.ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error get document versions entity.", ex);
            }
        }

        #endregion
    }
}
