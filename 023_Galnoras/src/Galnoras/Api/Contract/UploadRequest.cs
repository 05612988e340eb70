using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;
using Galnoras.Swagger.Attributes;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// The same root name is given to both serializers. The empty Namespace keeps the XML root
	/// unqualified.
	/// </summary>
	[XmlRoot("upload_response", Namespace = "")]
	[DataContract(Name = "upload_response")]
	public class UploadResponse : Response<UploadRequestResult>
	{

	}


    /// <summary>
    /// The DataContract has no Name, so the class name is the contract name.
    /// </summary>
    [DataContract]
    public class UploadRequestResult : DocumentIdentity, IResult
    {
        /// <summary>
        /// Adjusted file name
        /// </summary>
        [DataMember(Name = "adj_name")]
        [XmlElement("adj_name")]
        public string AdjustedName { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        [DataMember(Name = "url")]
        [XmlElement("url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember(Name = "type")]
        [XmlElement("type")]
        public DocumentType Type { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [XmlElement("file_type")]
        [DataMember(Name = "file_type")]
        public FileType FileType { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        [DataMember(Name = "size")]
        [XmlElement("size")]
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [XmlElement("version")]
        [DataMember(Name = "version")]
        public int Version { get; set; }

        /// <summary>
        /// Gets or sets Id of corresponding view job
        /// </summary>
        /// <value>
        /// The view job id
        /// </value>
        [DataMember(Name = "view_job_id")]
        [XmlElement("view_job_id")]
        public decimal? ViewJobId { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail.
        /// </summary>
        /// <value>
        /// The thumbnail.
        /// </value>
        [SwaggerApiProperty(Type = "string")]
        [XmlElement("thumbnail")]
        [DataMember(Name = "thumbnail")]
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// This property has no DataMember, so in the data contract the time is sent only through
        /// upload_time.
        /// </summary>
        public DateTime UploadDateTime { get; set; }
        /// <summary>
        /// Sent as milliseconds since DateTimeConstants.Epoch, the form that JavaScript Date
        /// accepts.
        /// </summary>
        [DataMember(Name = "upload_time")]
        [XmlElement("upload_time")]
        public long UploadDateTimeJS
        {
            // The cast truncates fractional milliseconds toward zero. Example: 1.5007 seconds
            // after Epoch gives 1500. A time before Epoch gives a negative value.
            get { return (long)(UploadDateTime - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Round-trips with the getter only to whole milliseconds. A value that lands outside
            // the DateTime range throws ArgumentOutOfRangeException.
            set { UploadDateTime = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }
    }
}
