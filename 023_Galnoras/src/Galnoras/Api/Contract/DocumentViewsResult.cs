using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="DocumentViewsResponse">DocumentViewsResponse</see>
    /// </summary>
    [DataContract]
    public class DocumentViewsResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentViewsResult">DocumentViewsResult</see> class
        /// </summary>
        public DocumentViewsResult()
        {
        }
        
        /// <summary>
        /// Gets or sets the list of available document views
        /// </summary>
        [DataMember(Name = "views")]
        [System.Xml.Serialization.XmlElement("views")]
        public DocumentViewInfo[] Views { get; set; }
    }
}
