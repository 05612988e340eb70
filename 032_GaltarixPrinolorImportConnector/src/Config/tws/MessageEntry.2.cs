// The rest of the message header types of the communication server's message interface (tws),
// whose message entry classes are in MessageEntry.cs: originator/recipient, extension blocks and
// the enumerations they name, written from their users.
namespace Galtarix.PRINOLOR.ImportConnector.Config.tws
{
    using System.Xml.Serialization;

    /// <summary>
    /// Originator or recipient of a message.
    /// </summary>
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class RecipientType
    {
        [XmlElement("Address")]
        public AddressType[] Address { get; set; }
        public string AddressBook { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string FreeText { get; set; }
        public string Correlation1 { get; set; }
        public string Correlation2 { get; set; }
        public string Correlation3 { get; set; }
        public string Correlation4 { get; set; }

        /// <summary>
        /// TO, CC or BCC in a message header's recipient list.
        /// </summary>
        [XmlAttribute]
        public RecipientTypeType Type { get; set; }
    }

    /// <summary>
    /// One address of an originator or recipient: the service (FAX, SMTP ...) and the number or
    /// address within it.
    /// </summary>
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class AddressType
    {
        public string Service { get; set; }
        public string Number { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum RecipientTypeType
    {
        TO,
        CC,
        BCC,
    }

    /// <summary>
    /// Free extension fields of a message entry block.
    /// </summary>
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ExtensionType
    {
        [XmlElement("ExtensionField")]
        public ExtensionFieldType[] ExtensionField { get; set; }
    }

    /// <summary>
    /// Message data the server keeps as XML with the message.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class MessageEntryRootXmlType
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum MessageEntryGeneralTypeTrigger
    {
        MESSAGE,
        NOTIFICATION,
        TIMER,
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum MessageEntryDeliveryExtensionsTypeFaxResolution
    {
        FINE,
        STANDARD,
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum MessageEntryDeliveryExtensionsTypeSendingCopy
    {
        NO,
        YES,
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum MessageEntryDeliveryExtensionsTypeDeliveryNotification
    {
        NO,
        YES,
        ON_ERROR,
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum MessageEntryDeliveryExtensionsTypeArchive
    {
        NO,
        YES,
    }
}
