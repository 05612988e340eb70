using Galnoras.Api.Contract;
using Galnoras.Common;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Storage templates info holder for SAAS stuff
    /// </summary>
    [DataContract(Name = "template")]
    public class TemplateInfo : DocumentIdentity
    {
        /// <summary>
        /// Template file name
        /// </summary>
        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Template field count
        /// </summary>
        [DataMember(Name = "field_count")]
        [XmlElement("field_count")]
        public int FieldCount { get; set; }

        /// <summary>
        /// File size
        /// </summary>
        [XmlElement("size")]
        [DataMember(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Template type
        /// </summary>
        [DataMember(Name = "fileType")]
        [XmlElement("fileType")]
        public string FileType { get; set; }

        /// <summary>
        /// Template type
        /// </summary>
        [XmlElement("docType")]
        [DataMember(Name = "docType")]
        public DocumentType Type { get; set; }

        /// <summary>
        /// Dependent questionnaires count
        /// </summary>
        [XmlElement("dependent_questionnaires_count")]
        [DataMember(Name = "dependent_questionnaires_count")]
        public int DependentQuestionnairesCount { get; set; }

        /// <summary>
        /// Upload time
        /// </summary>
        public DateTime UploadDateTime { get; set; }

        /// <summary>
        /// Upload time
        /// </summary>
        [DataMember(Name = "upload_time")]
        [XmlElement("upload_time")]
        public long UploadDateTimeJS
        {
            // UploadDateTime is not nullable, so an unset value (DateTime.MinValue) gives a large
            // negative number. Subtraction ignores DateTimeKind, so the time must already be on
            // the same basis as Epoch. Example: Epoch plus 2 seconds gives 2000.
            get { return (long)(this.UploadDateTime - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Inverse of the getter; only whole milliseconds are carried, so finer precision is
            // lost on a round trip.
            set { this.UploadDateTime = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }
    }
}
