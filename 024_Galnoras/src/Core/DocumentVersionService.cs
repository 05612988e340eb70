/*
 * Checks arguments, then passes document version operations to the repository held in the base
 * class's _repository. Add, remove and update reject a null item. Lookups by id reject any id that
 * is not greater than zero. IncDocumentVersion builds on GetDocumentHeadVersion: it gives the
 * current head a new file name and then adds a version numbered one past it.
 */
namespace Galnoras.Core
{
    using Galnoras.Data;
    using System;
    using System.Collections.Generic;
    using Galnoras.Auxiliary;

    public class DocumentVersionService : ServiceBase<IDocumentVersionRepository>, IDocumentVersionService
    {
        public DocumentVersionService(IDocumentVersionRepository repository)
            : base(repository)
        {
        }

        public bool AddDocumentVersion(Galnoras.Data.DocumentVersion item)
        {
            Throw.IfNull(item, global::ResourceStrings.ajk(-1961912251));
            return _repository.Add(item);
        }

        public bool RemoveDocumentVersion(Galnoras.Data.DocumentVersion item)
        {
            Throw.IfNull(item, global::ResourceStrings.ajk(-1961912251));
            return _repository.Remove(item);
        }

        public bool UpdateDocumentVersion(Galnoras.Data.DocumentVersion item)
        {
            Throw.IfNull(item, global::ResourceStrings.ajk(-1961912251));
            return _repository.Update(item);
        }

        public DocumentVersion GetDocumentVersion(decimal id)
        {
            Throw.IfNotGreater(id, 0, global::ResourceStrings.ajk(-1961912136));
            return _repository.Get(id);
        }

        public DocumentVersion GetDocumentHeadVersion(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, global::ResourceStrings.ajk(-1961912035));
            return _repository.GetDocumentHeadVersion(documentId);
        }

        public DocumentVersion[] GetDocumentVersions(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, global::ResourceStrings.ajk(-1961912035));
            return _repository.GetDocumentVersions(documentId);
        }

        public DocumentVersion IncDocumentVersion(decimal documentId, string prevFileName, string fileName = null)
        {
            // The head is updated before the new version is added, so the head's file name has
            // already changed by the time Add runs.
            Throw.IfNotGreater(documentId, 0, global::ResourceStrings.ajk(-1961912035));

            var headVersion = _repository.GetDocumentHeadVersion(documentId);

            if (headVersion != null)
            {
                headVersion.FileName = prevFileName;
                _repository.Update(headVersion);
            }

            // Example: a head at Version 3 gives a new Version 4, and with no head the first
            // version is 1. CreatedOn is stored in UTC, and fileName stays null when omitted.
            var result = new DocumentVersion
            {
                DocumentId = documentId,
                CreatedOn = DateTime.Now.ToUniversalTime(),
                Version = headVersion != null ? headVersion.Version + 1 : 1,
                FileName = fileName
            };

            // The new entity is returned only when the repository reports the add succeeded;
            // otherwise the result is null, though the head keeps prevFileName.
            return _repository.Add(result) ? result : null;
        }

        public bool RemoveDocumentVersions(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, global::ResourceStrings.ajk(-1961912035));
            // Gathers the versions through GetDocumentVersions, which checks the id again, and
            // removes the whole array in one repository call.
            var documentVersions = GetDocumentVersions(documentId);
            return _repository.Remove(documentVersions);
        }
    }
}
