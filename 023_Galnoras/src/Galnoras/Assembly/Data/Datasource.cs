using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Represents datasource fields used in questionnaire execution.
    /// </summary>
    [DataContract]
    public class Datasource
    {      
        /// <summary>
        /// Gets or sets the datasource identifier.
        /// </summary>
        /// <value>
        /// The datasource identifier.
        /// </value>
        [DataMember(Name = "id")]
        [XmlElement("id")]
        public decimal Id { get; set; }

        /// <summary>
        /// Gets or sets the questionnaire identifier from which datasource is retrieved.
        /// </summary>
        /// <value>
        /// The questionnaire identifier.
        /// </value>
        [DataMember(Name = "questionnaire_id")]
        [XmlElement("questionnaire_id")]
        public decimal? QuestionnaireId { get; set; }

        /// <summary>
        /// Gets or sets the datasource description.
        /// </summary>
        /// <value>
        /// The datasource description.
        /// </value>
        [DataMember(Name = "descr")]
        [XmlElement("descr")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets fields in datasource.
        /// </summary>
        /// <value>
        /// Datasource fields.
        /// </value>
        [DataMember(Name = "fields")]
        [XmlElement("fields")]
        public DatasourceField[] Fields { get; set; }

        /// <summary>
        /// Gets or sets the creation time of the datasource.
        /// </summary>
        /// <value>
        /// The datasource creation time in javascript format.
        /// </value>
        [DataMember(Name = "created_on")]
        [XmlElement("created_on")]
        public long CreatedOnJS
        {
            // This is milliseconds from DateTimeConstants.Epoch, and the cast truncates toward
            // zero. A CreatedOn 1.5 seconds and 0.7 ms after Epoch gives 1500. Times before Epoch
            // give negative values.
            get { return (long)(this.CreatedOn - DateTimeConstants.Epoch).TotalMilliseconds; }
            // AddMilliseconds throws ArgumentOutOfRangeException when the result falls outside the
            // DateTime range, so an out-of-range incoming value makes deserialization fail.
            // Sub-millisecond precision never survives a round trip.
            set { this.CreatedOn = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }

        /// <summary>
        /// Gets or sets the last modification time of the datasource.
        /// </summary>
        /// <value>
        /// The datasource last modification time in javascript format.
        /// </value>
        [DataMember(Name = "modified_on")]
        [XmlElement("modified_on")]
        public long ModifiedOnJS
        {
            // This uses the same conversion as CreatedOnJS. Keep both pairs in step so created and
            // modified times share one scale.
            get { return (long)(this.ModifiedOn - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Setting this replaces ModifiedOn; there is no separately stored millisecond value.
            set { this.ModifiedOn = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }
     
        /// <summary>
        /// Gets or sets the creation time of the datasource.
        /// </summary>
        /// <value>
        /// The datasource creation time in .Net format.
        /// </value>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the last modification time of the datasource.
        /// </summary>
        /// <value>
        /// The datasource last modification time in .Net format.
        /// </value>
        public DateTime ModifiedOn { get; set; }
    }
}
