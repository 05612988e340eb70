using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Annotation.Common.Exception;
using GalnoRas.Annotation.Handler.Input;
using GalnoRas.Annotation.Handler.Input.DataObjects;

/// <summary>
/// Represents a renlevextors storage with XML file.
/// </summary>
internal sealed class XmlAnnotationRenlevextorDataHandler : RepositoryBase<AnnotationRenlevextor>, IAnnotationRenlevextorDataHandler, IRepository<AnnotationRenlevextor>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="XmlAnnotationRenlevextorDataHandler" />  class.
    /// </summary>
    /// <param name="storagePath">The file's storage path.</param>
    public XmlAnnotationRenlevextorDataHandler(string storagePath)
        : base(System.IO.Path.Combine(storagePath, "GalnoRas.annotation.renlevextors.xml"))
    {
    }

    /// <summary>
    /// Gets all renlevextors for specific document from storage.
    /// </summary>
    /// <param name="documentId">The document identifier.</param>
    /// <returns>The list of renlevextors.</returns>
    /// <exception cref="T:GalnoRas.Annotation.Common.Exception.LocalStorageException">Failed to get document renlevextors.</exception>
    public AnnotationRenlevextor[] GetDocumentRenlevextors(long documentId)
    {
        AnnotationRenlevextor[] result;
        // Holding SyncRoot for the whole read keeps it from interleaving with other callers
        // locking the same object.
        lock (this.SyncRoot())
        {
            var list = new List<AnnotationRenlevextor>();
            try
            {
                // Scans every stored renlevextor. An unknown id yields an empty array, not an
                // exception.
                foreach (AnnotationRenlevextor item in this.GetAll())
                    if (item.DocumentId == documentId)
                        list.Add(item);
                result = list.ToArray();
            }
            catch (Exception ex)
            {
                // Any read failure is wrapped, keeping the original as the inner exception.
                throw new LocalStorageException("Failed to get document renlevextors.", ex);
            }
        }

        return result;
    }
}
