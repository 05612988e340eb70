/*
 * Stores document records in an XML file named GalnoRas.annotation.documents.xml inside the given
 * directory, through the base repository.
 */
using System;
using GalnoRas.Annotation.Handler.Input;
using GalnoRas.Annotation.Handler.Input.DataObjects;

sealed internal class DocumentRepository : RepositoryBase<Document>, IDocumentDataHandler, IRepository<Document>
{
    public DocumentRepository(string directoryPath)
        : base(System.IO.Path.Combine(directoryPath, "GalnoRas.annotation.documents.xml"))
    { }

    public GalnoRas.Annotation.Handler.Input.DataObjects.Document GetDocument(string documentId)
    {
        lock (_locker)
        {
            try
            {
                // Holding the shared lock, loads the whole list and returns the first document
                // whose Guid equals the id, or null when none matches. Load failures become
                // LocalStorageException.
                return this.LoadList().Find(document => document.Guid == documentId);
            }
            catch (Exception ex)
            {
                throw new GalnoRas.Annotation.Common.Exception.LocalStorageException("Failed to get document by id.", ex);
            }
        }
    }
}
