/*
 * Declares document operations: adding, updating, renaming, removing and reassigning documents,
 * managing sharers and versions, resolving paths, and lookup by guid, by folder id and name, or by
 * user and path.
 */
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public interface IDocumentManagementService
    {
        bool AddUserDocument(long userId, string path, Document document);

        bool RemoveDocument(decimal id);

        bool RemoveDocument(Document document);

        bool UpdateDocument(long userId, Document document);

        bool RenameDocument(Document document, string newName);

        bool ReassignDocuments(Document[] documents, long userId);

        /// <summary>
        /// The IJobService remarks point here for copying output documents, since ReassignJob does
        /// not copy them.
        /// </summary>
        bool ReassignJobDocuments(decimal jobId, long userId);

        bool SetDocumentSharers(Document document, string[] emails); 

        bool RemoveDocumentSharers(Document document);

        bool RemoveDocumentVersions(Document document);

        string GetDocumentPath(Document document);


        Document GetDocument(string guid);

        Document GetDocument(decimal folderId, string name);

        Document FindDocument(long userId, string path);
    } 
}
