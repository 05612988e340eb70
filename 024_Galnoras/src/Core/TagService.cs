using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Tag service
    /// </summary>
    public class TagService : ServiceBase<ITagRepository>, ITagService
    {
        /// <summary>
        /// Ids must be greater than zero and references non-null; otherwise the call throws before
        /// the repository is reached.
        /// </summary>
        public TagService(ITagRepository repository) : base(repository) { }

        /// <summary>
        /// Adds a new tag.
        /// </summary>
        /// <param name="item">The item to create.</param>
        public bool AddTag(Tag item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes a tag.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public bool RemoveTag(Tag item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an item.
        /// </summary>
        /// <param name="item">The item to update.</param>
        public bool UpdateTag(Tag item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Returns a tag given an item identifier.
        /// </summary>
        /// <param name="id">The item identifier.</param>
        public Tag GetTag(decimal id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// Finds tag by name.
        /// </summary>
        /// <param name="name">Tag name.</param>
        public Tag FindTag(string name)
        {
            // A null name is reported with the FindTagNameIsNotSet error; an empty string is
            // passed on to the lookup.
            Throw.IfNull(name, ServiceErrorType.FindTagNameIsNotSet.Sqr());
            return _repository.Find(name);
        }

        /// <summary>
        /// Gets all the tags for the specified document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        public Tag[] GetDocumentTags(decimal documentId)
        {
            // Document ids of 0 or below throw instead of querying.
            Throw.IfNotGreater(documentId, 0, "documentId");
            return _repository.GetDocumentTags(documentId);
        }

        /// <summary>
        /// Adds tag to the document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="tag">The tag.</param>
        public void AddDocumentTag(decimal documentId, Tag tag)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");
            // A null tag is reported with the AddDocumentTagId error.
            Throw.IfNull(tag, ServiceErrorType.AddDocumentTagId.Sqr());
            
            // If no document has this id, the call returns without changing anything.
            _repository.AddDocumentTag(documentId, tag);
        }

        /// <summary>
        /// Removes the tag for document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="tag">The tag.</param>
        public void RemoveDocumentTag(decimal documentId, Tag tag)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");
            // A null tag gets the same AddDocumentTagId error as when adding.
            Throw.IfNull(tag, ServiceErrorType.AddDocumentTagId.Sqr());

            _repository.RemoveDocumentTag(documentId, tag);
        }

        /// <summary>
        /// Removes the tags for document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        public void RemoveDocumentTags(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");
            // Drops all tag links of the document; the tags themselves are kept.
            _repository.RemoveDocumentTags(documentId);
        }
    }
}
