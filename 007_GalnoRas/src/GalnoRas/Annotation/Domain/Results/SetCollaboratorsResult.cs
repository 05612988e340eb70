using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes document renlevextion set.
    /// </summary>
    public class SetCollaboratorsResult : Result
    {
        /// <summary>
        /// Document GUID.
        /// </summary>
        [XmlElement("documentGuid")]
        public string DocumentGuid { 
            get; 
            set; }

        /// <summary>
        /// Document owner.
        /// </summary>
        [XmlElement("owner")]
        public ReviewerInfo Owner { 
            get; 
            set; }

        /// <summary>
        /// List of document collaborators.
        /// </summary>
        [XmlElement("collaborators")]
        public ReviewerInfo[] Collaborators { 
            // Lowercase collaborators, unlike GetCollaboratorsResult's Collaborators; XML names
            // are case-sensitive, so the elements are not interchangeable.
            get; 
            set; }
    }
}
