using Galnoras.Data;
using System.Data;
using System.Data.Entity;
using System.Linq;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Tag repository
    /// </summary>
    public class TagRepository : EntitiesRepository<Tag>, ITagRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TagRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TagRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Finds tag by name.
        /// </summary>
        /// <param name="name">Tag name.</param>
        public Tag Find(string name)
        {
            try
            {
                // Exact name match. Returns null when no tag has that name, and the first match if
                // several share it.
                return _objectSet.FirstOrDefault(tag => tag.Name == name);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }

        /// <summary>
        /// Gets the list of tags for specified document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        public Tag[] GetDocumentTags(decimal documentId)
        {
            try
            {
                // Tags linked to the document through the Documents collection. Empty when the
                // document has no tags or does not exist.
                return _context.Tags.Where(tag => tag.Documents.Any(doc => doc.Id == documentId)).ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }

        /// <summary>
        /// Adds the tag to the document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="tag">The tag.</param>
        public void AddDocumentTag(decimal documentId, Tag tag)
        {
            try
            {
                // When the document does not exist, nothing is changed and no error is raised.
                var document = _context.Documents.Where(d => d.Id == documentId).FirstOrDefault();
                if (document != null)
                {                    
                    // Adding to the navigation collection creates the document-tag link; Commit
                    // saves it.
                    document.Tags.Add(tag);
                    Commit();
                }
            }
            catch (DataException ex)
            {
                // Database errors are wrapped with the common database error.
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }

        /// <summary>
        /// Removes the tag from document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="tag">The tag.</param>
        public void RemoveDocumentTag(decimal documentId, Tag tag)
        {
            try
            {
                // Tags is loaded with the document so that the removal acts on its current links.
                var document = _context.Documents.Where(d => d.Id == documentId).Include("Tags").FirstOrDefault();
                if (document != null)
                {
                    // Only the link is removed; the tag itself stays.
                    document.Tags.Remove(tag);
                    Commit();
                }
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }

        /// <summary>
        /// Removes tags for document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        public void RemoveDocumentTags(decimal documentId)
        {
            try
            {
                // Tags is loaded so that Clear can unlink every current tag.
                var document = _context.Documents.Where(d => d.Id == documentId).Include("Tags").FirstOrDefault();
                if (document != null)
                {
                    // Tag rows remain; only their links to this document are dropped.
                    document.Tags.Clear();
                    Commit();
                }
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }
    }
}
