using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for check the storage and server availability
    /// </summary>
    [XmlRoot("echo_response", Namespace = "")]
    [DataContract(Name = "echo_response")]
    public class EchoResponse : Response<EchoResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EchoResponse"/> class
        /// </summary>
        public EchoResponse()
        {
        }
    }
}
