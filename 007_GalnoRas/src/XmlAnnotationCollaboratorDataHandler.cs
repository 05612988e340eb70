using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Annotation.Common.Exception;
using GalnoRas.Annotation.Handler.Input;
using GalnoRas.Annotation.Handler.Input.DataObjects;

/// <summary>
/// Represents a collaborators storage with XML file.
/// </summary>
internal sealed class XmlAnnotationCollaboratorDataHandler : RepositoryBase<AnnotationCollaborator>, IAnnotationCollaboratorDataHandler, IRepository<AnnotationCollaborator>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="XmlAnnotationCollaboratorDataHandler" />  class.
    /// </summary>
    /// <param name="storagePath">The file's storage path.</param>
    public XmlAnnotationCollaboratorDataHandler(string storagePath)
        : base(System.IO.Path.Combine(storagePath, "GalnoRas.annotation.collaborators.xml"))
    {
    }

    /// <summary>
    /// Gets all collaborators for specific document from storage.
    /// </summary>
    /// <param name="documentId">The document identifier.</param>
    /// <returns>The list of collaborators.</returns>
    /// <exception cref="T:GalnoRas.Annotation.Common.Exception.LocalStorageException">Failed to get document collaborators.</exception>
    public AnnotationCollaborator[] GetDocumentCollaborators(long documentId)
    {
        AnnotationCollaborator[] result;
        // Holding SyncRoot for the whole read keeps it from interleaving with other callers
        // locking the same object.
        lock (this.SyncRoot())
        {
            var list = new List<AnnotationCollaborator>();
            try
            {
                // Scans every stored collaborator. An unknown id yields an empty array, not an
                // exception.
                foreach (AnnotationCollaborator item in this.GetAll())
                    if (item.DocumentId == documentId)
                        list.Add(item);
                result = list.ToArray();
            }
            catch (Exception ex)
            {
                // Any read failure is wrapped, keeping the original as the inner exception.
                throw new LocalStorageException("Failed to get document collaborators.", ex);
            }
        }

        return result;
    }
}
