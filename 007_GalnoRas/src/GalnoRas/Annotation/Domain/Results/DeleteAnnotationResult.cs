using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes result of an annotation deletion.
    /// </summary>
    public class DeleteAnnotationResult : Result
    {
        /// <summary>
        /// Identifier of the annotation.
        /// </summary>
        [XmlElement("id")]
        public long Id { 
            get; 
            set; }

        /// <summary>
        /// Guid of the removed annotation.
        /// </summary>
        [XmlElement("guid")]
        public string Guid { 
            // Element name is guid here, whereas the create, get and delete-reply results use
            // annotationGuid.
            get; 
            set; }
    }
}
