using System;
using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Contains a complete list of document annotations.
    /// </summary>
    public class ListAnnotationsResult : Result
    {
        /// <summary>
        /// Document Guid.
        /// </summary>
        [XmlElement("documentGuid")]
        public string DocumentGuid { 
            get; 
            set; }

        /// <summary>
        /// Annotation collection.
        /// </summary>
        [XmlElement("annotations")]
        public AnnotationInfo[] Annotations { 
            // Each annotation is a repeated annotations element with no wrapper around the list.
            get; 
            set; }

        /// <summary>
        /// The server time on which the document annotations are provided.
        /// </summary>
        public DateTime ServerTime { 
            // Untagged, so written as ServerTime; a missing element leaves DateTime.MinValue.
            get; 
            set; }
    }
}
