using System;
using Galnoras.Api.Contract;
using Galnoras.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Contains questionnaire execution information.
    /// </summary>
    [DataContract(Name = "qexectuion")]
    public class QuestionnaireExecutionInfo
    {
        /// <summary>
        /// Gets or sets status of the execution.
        /// </summary> 
        /// <value>executionStatus</value>
        [DataMember(Name = "status")]
        [XmlElement("status")]
        public QuestionnaireExecutionStatus Status { get; set; }
        
        /// <summary>
        /// Gets or sets the execution's globally unique ID.
        /// </summary>
        [DataMember(Name = "guid")]
        [XmlElement("guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the collector ID.
        /// </summary>
        [DataMember(Name = "collector_id")]
        [XmlElement("collector_id")]
        public decimal CollectorId { get; set; }

        /// <summary>
        /// Gets or sets the collector identifier.
        /// </summary>
        [DataMember(Name = "collector_guid")]
        [XmlElement("collector_guid")]
        public string CollectorGuid { get; set; }

        /// <summary>
        /// Gets or sets the questionnaire name.
        /// </summary>
        [DataMember(Name = "questionnaire_name")]
        [XmlElement("questionnaire_name")]
        public string QuestionnaireName { get; set; }

        /// <summary>
        /// Gets or sets information about the owner.
        /// </summary>
        [DataMember(Name = "owner")]
        [XmlElement("owner")]
        public UserIdentity Owner { get; set; }

        /// <summary>
        /// Gets or sets information about the executive.
        /// </summary>
        [DataMember(Name = "executive")]
        [XmlElement("executive")]
        public UserIdentity Executive { get; set; }

        /// <summary>
        /// Gets or sets information about the approver.
        /// </summary>
        [DataMember(Name = "approver")]
        [XmlElement("approver")]
        public UserIdentity Approver { get; set; }

        /// <summary>
        /// Gets or sets the datasource ID.
        /// </summary>
        [DataMember(Name = "datasource_id")]
        [XmlElement("datasource_id")]
        public decimal? DatasourceId { get; set; }

        /// <summary>
        /// Gets or sets the execution id.
        /// </summary>
        /// <value>
        /// The execution id.
        /// </value>
        [DataMember(Name="id")]
        [XmlElement("id")]
        public decimal? Id { get; set; }

        /// <summary>
        /// Gets or sets the last modification time of the execution.
        /// </summary>
        /// <value>
        /// The execution's last modification time in javascript format.
        /// </value>
        [DataMember(Name = "modified")]
        [XmlElement("modified")]
        public long? ModifiedOnJS
        {
            // This is the same conversion as the collector's ModifiedOnJS. Null is reported as 0
            // rather than omitted, so clients cannot tell an unset time from one exactly at Epoch.
            // The cast truncates: 1234.6 ms after Epoch gives 1234.
            get { var x = ModifiedOn; return (long)((x ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
            // An explicit null reads back as Epoch, so once this setter runs ModifiedOn is never
            // null, even if the sender meant "unset". Values beyond the DateTime range make
            // AddMilliseconds throw ArgumentOutOfRangeException during deserialization.
            set { var x = value; ModifiedOn = DateTimeConstants.Epoch.AddMilliseconds(x ?? 0); }
        }

        /// <summary>
        /// Gets or sets the execution's last modification time.
        /// </summary>
        /// <value>
        /// The execution's last modification time in .Net format.
        /// </value>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Gets or sets the document download information.
        /// </summary>
        [DataMember(Name = "document")]
        [XmlElement("document")]
        public DocumentDownloadInfo Document { get; set; }
    }
}
