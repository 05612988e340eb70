/*
 * Service contract for DocumentVersion. Add, remove and update carry ChangesMade and Log, and
 * there are lookups by version id, head version and version list for a document. Two document-wide
 * helpers carry no attributes.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IDocumentVersionService
    {

        [ChangesMade(typeof(DocumentVersion))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddDocumentVersion(Galnoras.Data.DocumentVersion item);

        [ChangesMade(typeof(DocumentVersion))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveDocumentVersion(Galnoras.Data.DocumentVersion item);

        [ChangesMade(typeof(DocumentVersion))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateDocumentVersion(Galnoras.Data.DocumentVersion item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.DocumentVersion GetDocumentVersion(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.DocumentVersion GetDocumentHeadVersion(decimal documentId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.DocumentVersion[] GetDocumentVersions(decimal documentId);

        /// <summary>
        /// Takes the document id, the previous file name and an optional fileName that defaults to
        /// null, and returns a DocumentVersion. Neither this method nor RemoveDocumentVersions
        /// carries Log.
        /// </summary>
        DocumentVersion IncDocumentVersion(decimal documentId, string prevFileName, string fileName = null);

        bool RemoveDocumentVersions(decimal documentId);
    }
}
