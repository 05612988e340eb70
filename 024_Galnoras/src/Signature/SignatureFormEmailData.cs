using System.Xml.Serialization;

namespace Galnoras.Signature
{
    /// <summary>
    /// XmlSerializer maps this class to an "Email" root element, and each property to an element of
    /// the same name, so renaming a property breaks reading earlier XML. The serializer needs the
    /// public parameterless constructor. Null properties are left out when written and stay null
    /// when missing on read.
    /// </summary>
    [XmlRoot("Email")]
    public class SignatureFormEmailData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureFormEmailData" /> class.
        /// </summary>
        public SignatureFormEmailData()
        {
        }

        /// <summary>
        /// Gets or sets the Host.
        /// </summary>
        [XmlElement]
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the Form Name.
        /// </summary>
        [XmlElement]
        public string FormName { get; set; }

        /// <summary>
        /// Gets or sets the Owner First Name.
        /// </summary>
        [XmlElement]
        public string OwnerFirstName { get; set; }

        /// <summary>
        /// Gets or sets the Owner Last Name.
        /// </summary>
        [XmlElement]
        public string OwnerLastName { get; set; }

        /// <summary>
        /// Gets or sets the Owner Email.
        /// </summary>
        [XmlElement]
        public string OwnerEmail { get; set; }

        /// <summary>
        /// Gets or sets the Form Url.
        /// </summary>
        [XmlElement]
        public string FormUrl { get; set; }

        /// <summary>
        /// Gets or sets the Email Body.
        /// </summary>
        [XmlElement]
        public string EmailBody { get; set; }

        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        [XmlElement]
        public string Title { get; set; }
    }
}
