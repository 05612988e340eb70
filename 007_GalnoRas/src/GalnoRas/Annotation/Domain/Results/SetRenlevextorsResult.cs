using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes document renlevextion set.
    /// </summary>
    public class SetRenlevextorsResult : Result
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
        /// List of document renlevextors.
        /// </summary>
        [XmlElement("renlevextors")]
        public ReviewerInfo[] Renlevextors { 
            // Lowercase renlevextors, unlike GetRenlevextorsResult's Renlevextors; XML names
            // are case-sensitive, so the elements are not interchangeable.
            get; 
            set; }
    }
}
