using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for deleting account from cloud storage
    /// </summary>
    [XmlRoot("delaccount_response", Namespace = "")]
    [DataContract(Name = "delaccount_response")]
    public class DeleteAccountResponse : Response<DeleteAccountResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAccountResponse"/> class
        /// </summary>
        public DeleteAccountResponse()
        {
        }
    }
}
