using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Contains requested annotation information.
    /// </summary>
    public class GetAnnotationResult : Result
    {
        /// <summary>
        /// Identifier of the annotation.
        /// </summary>
        [XmlElement("id")]
        public long Id { 
            // Long, so a missing id element reads back as zero.
            get; 
            set; }

        /// <summary>
        /// Annotation GUID.
        /// </summary>
        [XmlElement("annotationGuid")]
        public string Guid { 
            // Serialized as annotationGuid, matching CreateAnnotationResult rather than
            // DeleteAnnotationResult.
            get; 
            set; }

        /// <summary>
        /// Additional reply GUID.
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
            get; 
            set; }

        /// <summary>
        /// Annotation type.
        /// </summary>
        [XmlElement("type")]
        public AnnotationType Type { 
            // Deserialization fails on type text that names no AnnotationType member.
            get; 
            set; }

        /// <summary>
        /// Full annotation info.
        /// </summary>
        public AnnotationInfo Annotation { 
            // Untagged, so serialized as Annotation, capitalized unlike its siblings; it stays
            // null when the element is absent.
            get; 
            set; }

    }
}
