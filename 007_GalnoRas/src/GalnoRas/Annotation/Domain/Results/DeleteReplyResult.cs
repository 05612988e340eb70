using System;
using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes result  of a reply deletion.
    /// </summary>
    public class DeleteReplyResult : Result
    {
        /// <summary>
        /// Guid of the removed reply.
        /// </summary>
        [XmlElement("replyGuid")]
        public string ReplyGuid { 
            get; 
            set; }

        /// <summary>
        /// Guid of the affected annotation.
        /// </summary>
        [XmlElement("annotationGuid")]
        public string Guid { 
            // Property Guid, but written as annotationGuid.
            get; 
            set; }

        /// <summary>
        /// List of all annotation replies after deletion.
        /// </summary>
        [XmlElement("replies")]
        public AnnotationReplyInfo[] Replies { 
            // Each reply becomes its own repeated replies element, with no wrapping element.
            get; 
            set; }

        /// <summary>
        /// Date and time when the reply is deleted.
        /// </summary>
        public DateTime ServerTime { 
            // Untagged, so its element name is ServerTime.
            get; 
            set; }
    }
}
