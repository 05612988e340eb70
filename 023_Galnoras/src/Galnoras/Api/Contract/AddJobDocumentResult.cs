using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
	/// The result part of the <see cref="AddJobDocumentResponse">AddJobDocumentResponse</see>
	/// </summary>
    [DataContract]
    public class AddJobDocumentResult : Result
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AddJobDocumentResult">AddJobDocumentResult</see> class
		/// </summary>
		public AddJobDocumentResult()
		{
		}
		
		/// <summary>
		/// Gets or sets the document ID
		/// </summary>
        [DataMember(Name = "document_id")]
        [System.Xml.Serialization.XmlElement("document_id")]
        public decimal DocumentId { get; set; }
	}
}
