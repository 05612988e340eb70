/*
 * Pairs a form document's order number with a new document GUID string.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureFormDocumentSettings
    {
        private int order;
        /// <summary>
        /// The GUID is held as a plain string, so its format is not checked and null is allowed.
        /// </summary>
        private string newDocumentGuid;

        public SignatureFormDocumentSettings()
        { }

        public int Order
        {
            get
            { 
                return order; 
            }
            set 
            { 
                order = value; 
            }
        }

        public string NewDocumentGuid
        {
            get
            { 
                return newDocumentGuid; 
            }
            set 
            { 
                newDocumentGuid = value; 
            }
        }
    }
}
