using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Represents storage info result
	/// </summary>
	[DataContract]
	public class StorageInfoResult : Result
	{
		/// <summary>
		/// Total space
		/// </summary>
		[DataMember(Name="total_space")]
		[XmlElement(ElementName="total_space")]
		public long? TotalSpace { get; set; }

		/// <summary>
		/// Available space
		/// </summary>
		[DataMember(Name="avail_space")]
		[XmlElement(ElementName="avail_space")]
		public long? AvailableSpace { get; set; }

		/// <summary>
		/// Total credits
		/// </summary>
		[DataMember(Name="doc_credits")]
		[XmlElement(ElementName="doc_credits")]
		public int? TotalCredits { get; set; }

		/// <summary>
		/// Available credits
		/// </summary>
		[DataMember(Name="avail_credits")]
		[XmlElement(ElementName="avail_credits")]
		public int? AvailableCredits { get; set; }

		/// <summary>
		/// Total documents
		/// </summary>
		[DataMember(Name="total_documents")]
		[XmlElement(ElementName="total_documents")]
		public int? TotalDocuments { get; set; }

		/// <summary>
		/// Available documents
		/// </summary>
		[DataMember(Name="avail_documents")]
		[XmlElement(ElementName="avail_documents")]
		public long? AvailableDocuments { get; set; }

        /// <summary>
        /// Maximal file size of view file action
        /// </summary>
        [DataMember(Name = "maxViewingFileSize")]
        [XmlElement(ElementName="maxViewingFileSize")]
        public long? MaxViewingFileSize { get; set; }
	}
}
