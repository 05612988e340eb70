/*
 * Declares reading, setting and removing the tags of one document, keyed by its decimal id.
 */
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public interface ITagsManagementService
    {
        Tag[] GetDocumentTags(decimal documentId);

        void SetDocumentTags(decimal documentId, string[] tags);

        void RemoveDocumentTags(decimal documentId);
    }
}
