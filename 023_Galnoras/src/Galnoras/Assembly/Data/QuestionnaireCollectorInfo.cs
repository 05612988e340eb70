using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Contains information about a questionnaire collector.
    /// </summary>
    [DataContract(Name = "collector")]
    public class QuestionnaireCollectorInfo
    {
        /// <summary>
        /// Gets or sets the collector identifier.
        /// </summary>
        /// <value>
        /// The collector identifier.
        /// </value>
        [DataMember(Name = "id")]
        [XmlElement("id")]
        public decimal Id { get; set; }

        /// <summary>
        /// Gets or sets the collector's globally unique identifier.
        /// </summary>
        /// <value>
        /// The collector's globally unique identifier.
        /// </value>
        [DataMember(Name = "guid")]
        [XmlElement("guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the collector type.
        /// </summary>
        /// <value>
        /// The collector type.
        /// </value>
        [DataMember(Name = "type")]
        [XmlElement("type")]
        public QuestionnaireCollectorType Type { get; set; }

        /// <summary>
        /// Gets or sets the collector status.
        /// </summary>
        /// <value>
        /// The collector status.
        /// </value>
        [DataMember(Name = "status")]
        [XmlElement("status")]
        public QuestionnaireCollectorStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the questionnaire identifier.
        /// </summary>
        /// <value>
        /// The questionnaire identifier.
        /// </value>
        [DataMember(Name = "questionnaire_id")]
        [XmlElement("questionnaire_id")]
        public decimal QuestionnaireId { get; set; }

        /// <summary>
        /// Gets or sets the resolved execution count - executions with status "Completed" or "Rejected".
        /// </summary>
        /// <value>
        /// The execution count.
        /// </value>
        [DataMember(Name = "resolved_executions")]
        [XmlElement("resolved_executions")]
        public int ResolvedExecutionCount { get; set; }

        /// <summary>
        /// Gets or sets the email addresses.
        /// </summary>
        /// <value>
        /// List of emails.
        /// </value>
        [DataMember(Name = "emails")]
        [XmlArray("emails"), XmlArrayItem("address")]
        public string[] EmailAddresses { get; set; }
      
        /// <summary>
        /// Gets or sets the last modification time of the collector.
        /// </summary>
        /// <value>
        /// The collector last modification time in javascript format.
        /// </value>
        [DataMember(Name = "modified")]
        [XmlElement("modified")]
        public long? ModifiedOnJS
        {
            // A null ModifiedOn is treated as Epoch, so the getter never returns null and sends 0
            // instead. The cast drops fractions of a millisecond: 2.9 ms after Epoch gives 2.
            get { var x = ModifiedOn; return (long)((x ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
            // A null incoming value becomes Epoch, not null, so null does not survive a round
            // trip: null serializes as 0, and 0 reads back as Epoch. A ModifiedOn set exactly to
            // Epoch and one left null therefore look the same once serialized. Out-of-range values
            // make AddMilliseconds throw.
            set { var x = value; ModifiedOn = DateTimeConstants.Epoch.AddMilliseconds(x ?? 0); }
        }

        /// <summary>
        /// Gets or sets the last modification time of the collector.
        /// </summary>
        /// <value>
        /// The collector last modification time in .Net format.
        /// </value>
        public DateTime? ModifiedOn { get; set; }
    }
}
