using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for adding storage provider
    /// </summary>
    [XmlRoot("addstorage_response", Namespace = "")]
    [DataContract(Name = "addstorage_response")]
    public class AddStorageProviderResponse : Response<AddStorageProviderResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddStorageProviderResponse"/> class
        /// </summary>
        public AddStorageProviderResponse()
        {
        }
    }
}
