/*
 * Service contract for DocumentView that mirrors the repository's reads and adds add, remove and
 * update returning bool. Only the three writes carry attributes, and adding also carries
 * IncCapacity on "document_view".
 */
using Galnoras;

using System;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IDocumentViewService
    {

        [IncCapacity("document_view", typeof(DocumentView))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddDocumentView(Galnoras.Data.DocumentView documentView);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveDocumentView(Galnoras.Data.DocumentView documentView);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateDocumentView(Galnoras.Data.DocumentView documentView);


        /// <summary>
        /// Here startIndex defaults to 0 and pageSize to -1. The repository method takes both
        /// without defaults, so only callers going through this interface may omit them.
        /// </summary>
        Galnoras.Data.DocumentView[] GetUserDocumentViews(long userId, int startIndex = 0, int pageSize = -1);
        Galnoras.Data.DocumentView[] GetDocumentViews(decimal documentId);

        Galnoras.Data.DocumentView GetDocumentView(long userId, decimal documentId);
        Galnoras.Data.DocumentView GetDocumentView(decimal documentId);

        Galnoras.Data.DocumentView FindDocumentView(string guid);


        int GetDocumentViewsCount(decimal documentId, DateTime? since = default(DateTime?));
        int GetDocumentViewsCount(string documentGuid, DateTime? since = default(DateTime?));
    }
}
