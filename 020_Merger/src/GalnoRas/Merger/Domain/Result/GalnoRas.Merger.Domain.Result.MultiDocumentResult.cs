using System.Collections.Generic;

namespace GalnoRas.Merger.Domain.Result
{
    /// <summary>
    /// MultiDocumentResult, which represents operation result for multiple documents
    /// </summary>
    public class MultiDocumentResult 
    {
        private List<DocumentResult> documents;

        /// <summary>
        /// Initialization of a MultiDocumentResult instance.
        /// </summary>
        public MultiDocumentResult()
        {
            // Documents starts as an empty list, never null, until the setter assigns null.
            Documents = new List<DocumentResult>();
        }
        /// <summary>
        /// List of DocumentResult objects
        /// </summary>
        public List<DocumentResult> Documents
        {
            get { return documents; }
            set { documents = value; }
        }
    }
}
