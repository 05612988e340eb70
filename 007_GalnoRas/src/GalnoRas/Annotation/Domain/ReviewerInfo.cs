using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain
{
    /// <summary>
    /// Client user that access a document. 
    /// </summary>
    public class ReviewerInfo
    {
        /// <summary>
        /// Identifier of the user.
        /// </summary>
        [XmlElement("id")]
        public long? Id { 
            // Nullable, so an unknown id stays null instead of reading as zero.
            get; 
            set; }

        /// <summary>
        /// GUID of the user.
        /// </summary>
        [XmlElement("guid")]
        public string Guid { 
            get; 
            set; }

        /// <summary>
        /// Primary user email.
        /// </summary>
        [XmlElement("primary_email")]
        public string PrimaryEmail { 
            // Element names mix snake_case and camelCase; each must match the XML exactly.
            get; 
            set; }

        /// <summary>
        /// User first name.
        /// </summary>
        [XmlElement("firstName")]
        public string FirstName { 
            get; 
            set; }

        /// <summary>
        /// User last name.
        /// </summary>
        [XmlElement("lastName")]
        public string LastName { 
            get; 
            set; }

        /// <summary>
        /// User access rights over the document.
        /// </summary>
        [XmlElement("access_rights")]
        public AnnotationReviewerRights? AccessRights { 
            // Null means no rights were given, distinct from the enum's default value.
            get; 
            set; }

        /// <summary>
        /// User color.
        /// </summary>
        [XmlElement("color")]
        public uint? Color { 
            get; 
            set; }

        /// <summary>
        /// Image of the annotation's author.
        /// </summary>
        [XmlElement("avatar")]
        public byte[] Avatar { 
            // XmlSerializer writes the bytes as base64 text.
            get; 
            set; }
    }
}
