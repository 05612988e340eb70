using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Represents API response for the 'package' method 
    /// </summary>
    [XmlRoot("package_response", Namespace = "")]
    [DataContract(Name = "package_response")]
    public class CreatePackageResponse : Contract.Response<CreatePackageResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreatePackageResponse"/> class
        /// </summary>
        public CreatePackageResponse()
        {
        }
    }
}
