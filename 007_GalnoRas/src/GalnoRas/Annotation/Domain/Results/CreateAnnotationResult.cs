using System;
using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes encapsulation of created annotation structures.
    /// </summary>
    public class CreateAnnotationResult : Result
    {
        /// <summary>
        /// Identifier of the created annotation.
        /// </summary>
        [XmlElement("id")]
        public long Id { 
            get; 
            set; }

        /// <summary>
        /// Guid of the created annotation.
        /// </summary>
        [XmlElement("annotationGuid")]
        public string Guid { 
            // Written as annotationGuid, while DeleteAnnotationResult writes its Guid as guid.
            get; 
            set; }

        /// <summary>
        /// Guid of the additional reply created.
        /// </summary>    
        [XmlElement("replyGuid")]
        public string ReplyGuid { 
            get; 
            set; }

        /// <summary>
        /// Document Guid.
        /// </summary>
        [XmlElement("documentGuid")]
        public string DocumentGuid { 
            get; 
            set; }

        /// <summary>
        /// An access rights descriptor. This property shows who can access the annotation - author only or anybody.
        /// </summary>
        [XmlElement("access")]
        public AnnotationAccess Access { 
            // XmlSerializer rejects element text that names no AnnotationAccess member.
            get; 
            set; }

        /// <summary>
        /// Specifies annotation type.
        /// </summary>
        [XmlElement("type")]
        public AnnotationType Type { 
            get; 
            set; }

        /// <summary>
        /// Datetime specifies when annotation was created on the server.
        /// </summary>
        public DateTime CreationTime { 
            // No XmlElement attribute, so this is serialized as CreationTime, unlike the camelCase
            // names beside it; a missing element leaves DateTime.MinValue.
            get; 
            set; }
    }
}
