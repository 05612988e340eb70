using Galnoras.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Class for holding basic questionnaire info for storage layer
    /// </summary>
    [DataContract(Name = "questionnaire")]
    [XmlRoot("questionnaire")]
    public class QuestionnaireMetadata
    {
        /// <summary>
        /// Questionnaire ID
        /// </summary>
        [XmlElement("id")]
        [DataMember(Name = "id")]
        public decimal Id { get; set; }

        /// <summary>
        /// Questionnaire GUID
        /// </summary>
        [XmlElement("guid")]
        [DataMember(Name = "guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Questionnaire name
        /// </summary>
        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Questionnaire description
        /// </summary>
        [DataMember(Name = "descr")]
        [XmlElement("descr")]
        public string Description { get; set; }

        /// <summary>
        /// Questionnaire status
        /// </summary>
        [DataMember(Name = "status")]
        [XmlElement("status")]
        public QuestionnaireStatus Status { get; set; }

        /// <summary>
        /// Assigned questions
        /// </summary>
        [DataMember(Name = "assigned_questions")]
        [XmlElement("assigned_questions")]
        public int AssignedQuestions { get; set; }

        /// <summary>
        /// Questionnaire total questions
        /// </summary>
        [XmlElement("total_questions")]
        [DataMember(Name = "total_questions")]
        public int TotalQuestions { get; set; }

        /// <summary>
        /// Questionnaire modification date and time.
        /// </summary>
        [XmlElement("modified")]
        [DataMember(Name = "modified")]
        public long? ModifiedOnJS
        {
            // Milliseconds from DateTimeConstants.Epoch. A null ModifiedOn reads as 0, never null,
            // and the cast drops any fractional part. Example: ModifiedOn set to Epoch plus 1.5
            // seconds gives 1500.
            get { return (long?)((this.ModifiedOn ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Null is stored as Epoch itself, so a null date does not survive a round trip: it
            // comes back as Epoch, not null. A value whose result falls outside the DateTime range
            // makes AddMilliseconds throw.
            set { this.ModifiedOn = DateTimeConstants.Epoch.AddMilliseconds(value ?? 0); }
        }

        /// <summary>
        /// Questionnaire expiration date and time.
        /// </summary>
        [DataMember(Name = "expires")]
        [XmlElement("expires")]
        public long? ExpiresOnJS
        {
            // Same conversion as ModifiedOnJS: a null ExpiresOn reads as 0, and Epoch plus 90
            // seconds gives 90000.
            get { return (long?)((this.ExpiresOn ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Null becomes Epoch, so after deserialization an unset expiry cannot be told apart
            // from one set exactly at Epoch.
            set { this.ExpiresOn = DateTimeConstants.Epoch.AddMilliseconds(value ?? 0); }
        }

        /// <summary>
        /// Questionnaire modification date and time.
        /// </summary>
        public System.DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Questionnaire expiration date and time.
        /// </summary>
        public System.DateTime? ExpiresOn { get; set; }

        /// <summary>
        /// Questionnaire folder.
        /// </summary>
        [XmlElement("folder")]
        [DataMember(Name = "folder")]
        public string Folder { get; set; }

        /// <summary>
        /// Questionnaire notification emails.
        /// </summary>
        [DataMember(Name = "emails")]
        [XmlElement("emails")]
        public string Emails { get; set; }

        /// <summary>
        /// Questionnaire output format.
        /// </summary>
        [XmlElement("output_format")]
        [DataMember(Name = "output_format")]
        public string OutputFormat { get; set; }

        /// <summary>
        /// Open document upon completion
        /// </summary>
        [XmlElement("open_on_completion")]
        [DataMember(Name = "open_on_completion")]
        public bool OpenOnCompletion { get; set; }

        /// <summary>
        /// Editable document actions supported.
        /// </summary>
        [XmlElement("allowed_operations")]
        [DataMember(Name = "allowed_operations")]
        public int? AllowedOperations { get; set; }
    }
}
