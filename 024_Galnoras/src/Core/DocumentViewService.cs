namespace Galnoras.Core
{
    using Galnoras.Data;
    using System;
    using System.Collections.Generic;
    using Galnoras.Core.Exceptions;
    using Galnoras.Auxiliary;

    /// <summary>
    /// Passes calls straight to the repository. Nothing is checked here, so null items and ids of
    /// zero or below reach the repository unchanged.
    /// </summary>
    public class DocumentViewService : ServiceBase<IDocumentViewRepository>, IDocumentViewService
    {
        public DocumentViewService(IDocumentViewRepository repository) : base(repository) { }

        #region IDocumentViewService implementation

        public bool AddDocumentView(Galnoras.Data.DocumentView documentView)
        {
            return _repository.Add(documentView);
        }

        public bool RemoveDocumentView(Galnoras.Data.DocumentView documentView)
        {
            return _repository.Remove(documentView);
        }

        public bool UpdateDocumentView(Galnoras.Data.DocumentView documentView)
        {
            return _repository.Update(documentView);
        }


        /// <summary>
        ///  Method to get documentviews for user
        /// </summary>
        /// <param name="userId">user id</param>        
        /// <returns>Returns documentview objects</returns>
        public Galnoras.Data.DocumentView[] GetUserDocumentViews(long userId, int startIndex=0, int pageSize=-1)
        {
            // The defaults (start 0, page size -1) return all of the user's views, oldest first.
            return _repository.GetUserDocumentViews(userId, startIndex, pageSize);
        }

        /// <summary>
        ///  Method to get documentviews by document id
        /// </summary>
        /// <param name="documentId">document id</param>
        /// <returns>Returns documentview objects</returns> 
        public Galnoras.Data.DocumentView[] GetDocumentViews(decimal documentId)
        {
            return _repository.GetDocumentViews(documentId);
        }

        /// <summary>
        ///  Method to get documentview for document and user
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="documentId">document id</param>
        /// <returns>Returns documentview object</returns>
        public Galnoras.Data.DocumentView GetDocumentView(long userId, decimal documentId)
        {
            // Returns the user's latest view of the document, or null if there is none.
            return _repository.GetDocumentView(userId, documentId);
        }

        /// <summary>
        ///  Method to get documentview for document
        /// </summary>
        /// <param name="documentId">document id</param>
        /// <returns>Returns documentview object</returns>
        public Galnoras.Data.DocumentView GetDocumentView(decimal documentId)
        {
            // Returns any one view of the document. It is not necessarily the latest.
            return _repository.GetDocumentView(documentId);
        }

        /// <summary>
        ///  Method to get documentview by documentview guid
        /// </summary>
        /// <param name="guid">documentview guid</param>
        /// <returns>Returns documentview object</returns>
        public Galnoras.Data.DocumentView FindDocumentView(string guid)
        {
            // The guid is the view's own Guid, not the document's.
            return _repository.FindDocumentView(guid);
        }

        public int GetDocumentViewsCount(decimal documentId, DateTime? since = null)
        {
            // since is inclusive, and null counts all views.
            return _repository.GetDocumentViewsCount(documentId, since);
        }
        public int GetDocumentViewsCount(string documentGuid, DateTime? since = null)
        {
            // documentGuid is the document's Guid. since is handled as in the id overload.
            return _repository.GetDocumentViewsCount(documentGuid, since);
        }
        #endregion

    }    
}
