using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Represents the result for the API response for the 'createfolder' method
    /// </summary>
    [DataContract]
    public class CreateFolderResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFolderResult"/> class
        /// </summary>
        public CreateFolderResult()
        {
        }
			
		/// <summary>
		/// Gets or sets the folder identifier
		/// </summary>
        [XmlElement("id")]
        [DataMember(Name = "id")]
        public decimal Id { get; set; }

        /// <summary>
        /// Gets or sets the path of new folder
        /// </summary>
        [DataMember(Name = "path")]
        [XmlElement("path")]
        public string Path { get; set; }
    }
}
