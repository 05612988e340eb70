using System.Xml.Serialization;
using Galnoras.Api.Contract;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for change the password for user account
    /// </summary>
    [XmlRoot("changepswd_response", Namespace = "")]
    [DataContract(Name = "changepswd_response")]
    public class ChangePasswordResponse : Response<ChangePasswordResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordResponse"/> class
        /// </summary>
        public ChangePasswordResponse()
        {
        }
    }
}
