using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for deleting account user from account
    /// </summary>
    [XmlRoot("delaccountuser_response", Namespace = "")]
    [DataContract(Name = "delaccountuser_response")]
    public class DeleteAccountUserResponse : Response<DeleteAccountUserResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAccountUserResponse"/> class
        /// </summary>
        public DeleteAccountUserResponse()
        {
        }
    }
}
