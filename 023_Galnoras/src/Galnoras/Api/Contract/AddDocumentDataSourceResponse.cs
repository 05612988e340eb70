using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Response contract for 'Add Document Data Source' method.
    /// </summary>
    [XmlRoot("docds_response", Namespace = "")]
    [DataContract(Name = "docds_response")]
    public class AddDocumentDataSourceResponse : Response<AddDocumentDataSourceResult>
    {
    }

    /// <summary>
    /// Resource Data Source Add Response Result.
    /// </summary>
    [DataContract]
    public class AddDocumentDataSourceResult : Result
    {
        /// <summary>
        /// Job id.
        /// </summary>
        [DataMember(Name = "job_id")]
        [XmlElement("job_id")]
        public decimal JobId { get; set; }

        /// <summary>
	    /// Document ID
	    /// </summary>
        [XmlElement("document_id")]
        [DataMember(Name = "document_id")]
	    public decimal DocumentId { get; set; }

	    /// <summary>
	    /// Data source ID
	    /// </summary>
        [XmlElement("datasource_id")]
        [DataMember(Name = "datasource_id")]
	    public decimal DataSourceId { get; set; }
    }
}
