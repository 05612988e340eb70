/*
 * Repository contract for DocumentView. It offers paged views for a user, the views of a document,
 * single-view lookups, a lookup by GUID, and view counts by document id or GUID with an optional
 * since date. Every member here carries GenerateKey in "DocumentViews" with true as its third
 * argument.
 */
using Galnoras;

using System;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IDocumentViewRepository : IRepository<DocumentView>
    {

        [GenerateKey("DocumentViews", "GetUserDocumentViews_{0}_{1}_{2}", true)]
        Galnoras.Data.DocumentView[] GetUserDocumentViews(long userId, int startIndex, int pageSize);

        [GenerateKey("DocumentViews", "GetDocumentViews_{0}", true)]
        Galnoras.Data.DocumentView[] GetDocumentViews(decimal documentId);


        [GenerateKey("DocumentViews", "GetDocumentView_{0}_{1}", true)]
        Galnoras.Data.DocumentView GetDocumentView(long userId, decimal documentId);

        [GenerateKey("DocumentViews", "GetDocumentView_{0}", true)]        
        Galnoras.Data.DocumentView GetDocumentView(decimal documentId);


        [GenerateKey("DocumentViews", "FindDocumentView_{0}", true)]
        Galnoras.Data.DocumentView FindDocumentView(string guid);


        /// <summary>
        /// since defaults to null, and both count overloads use the same format,
        /// "GetDocumentViewsCount_{0}_{1}".
        /// </summary>
        [GenerateKey("DocumentViews", "GetDocumentViewsCount_{0}_{1}", true)]
        int GetDocumentViewsCount(decimal documentId, DateTime? since = default(DateTime?));

        [GenerateKey("DocumentViews", "GetDocumentViewsCount_{0}_{1}", true)]
        int GetDocumentViewsCount(string documentGuid, DateTime? since = default(DateTime?));
    }
}
