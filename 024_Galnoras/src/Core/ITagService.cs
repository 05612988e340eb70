/*
 * Declares Tag maintenance returning booleans, lookup by id or name, and the same per-document tag
 * linking as ITagRepository, whose link methods return void.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ITagService
    {
        bool AddTag(Tag item);

        bool RemoveTag(Tag item);

        bool UpdateTag(Tag item);


        Tag GetTag(decimal id);

        Tag FindTag(string name);

        Tag[] GetDocumentTags(decimal documentId);

        void AddDocumentTag(decimal documentId, Tag tag);

        void RemoveDocumentTag(decimal documentId, Tag tag);

        void RemoveDocumentTags(decimal documentId);
    }
}
