using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes result of moving annotation on a page.
    /// </summary>
    public class MoveAnnotationResult : Result
    {
        /// <summary>
        /// Guid of the affected annotation.
        /// </summary>
        [XmlElement("annotationGuid")]
        public string AnnotationGuid { 
            // No position is returned; the result carries only this GUID.
            get; 
            set; }
    }
}
