using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for converting a document.
    /// </summary>
    [XmlRoot("convert_response", Namespace = "")]
    [DataContract(Name = "convert_response")]
    public class ConvertResponse : Response<ConvertRequestResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConvertResponse"/> class
        /// </summary>
        public ConvertResponse()
        {
        }
    }
}
