using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Represents the result for the API response for the 'package' method
    /// </summary>
    [DataContract]
    public class CreatePackageResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreatePackageResult"/> class
        /// </summary>
        public CreatePackageResult()
        {
        }
			
		/// <summary>
		/// Gets or sets the URL for created package
		/// </summary>
        [XmlElement("url")]
        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
