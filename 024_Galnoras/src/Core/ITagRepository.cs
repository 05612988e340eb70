/*
 * Repository for Tag records: find by name, and read, add or remove the tags linked to a document
 * by its decimal id.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ITagRepository : IRepository<Tag>
    {
        Tag Find(string name);

        Tag[] GetDocumentTags(decimal documentId);

        void AddDocumentTag(decimal documentId, Tag tag);

        void RemoveDocumentTag(decimal documentId, Tag tag);

        void RemoveDocumentTags(decimal documentId);
    }
}
