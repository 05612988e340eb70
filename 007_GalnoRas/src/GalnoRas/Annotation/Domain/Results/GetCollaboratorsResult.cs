using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes document renlevextion set.
    /// </summary>
    public class GetCollaboratorsResult : Result
    {
        /// <summary>
        /// GUID of the document.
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
        [XmlElement("Collaborators")]
        public ReviewerInfo[] Collaborators { 
            // Capital C here, lowercase in SetCollaboratorsResult; element names are
            // case-sensitive, so the two lists do not read each other's XML.
            get; 
            set; }

        /// <summary>
        /// Access rights of shared link.
        /// </summary>
        [XmlElement("shared_link_access_rights")]
        public uint? SharedLinkAccessRights { 
            // Nullable, so a missing value is distinct from zero rights.
            get;
            set; }
    }
}
