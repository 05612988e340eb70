using System;
using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes reply model.
    /// </summary>
    public class AddReplyResult : Result
    {
        /// <summary>
        /// Guid of the added reply.
        /// </summary>
        [XmlElement("replyGuid")]
        public string ReplyGuid { 
            // Stays null if the replyGuid element is absent when deserializing.
            get; 
            set; }

        /// <summary>
        /// Annotation GUID.
        /// </summary>
        [XmlElement("annotationGuid")]
        public string AnnotationGuid { 
            get; 
            set; }

        /// <summary>
        /// Reply date and time.
        /// </summary>
        [XmlElement("replyDateTime")]
        public DateTime ReplyDateTime { 
            // DateTime is a value type, so a missing element leaves DateTime.MinValue.
            get; 
            set; }
    }
}
