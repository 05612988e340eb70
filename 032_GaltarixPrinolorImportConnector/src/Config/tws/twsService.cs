// Client proxy of the communication server's message interface (tws): take the next message of
// a queue, view its content and confirm it. Written from its callers (the connector's message
// providers); the generated proxy is not part of the first commit.
namespace Galtarix.PRINOLOR.ImportConnector.Config.tws
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "twsBinding", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class twsService : SoapHttpClientProtocol
    {
        public base64Binary credentials;

        [SoapHeader("credentials")]
        [SoapDocumentMethod("ReceiveMessage", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ReceiveMessageResponse", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
        public ReceiveMessageResponse ReceiveMessage([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")] ReceiveMessage ReceiveMessage)
        {
            object[] results = this.Invoke("ReceiveMessage", new object[] { ReceiveMessage });
            return (ReceiveMessageResponse)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("ViewMessage", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ViewMessageResponse", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
        public ViewMessageResponse ViewMessage([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")] ViewMessage ViewMessage)
        {
            object[] results = this.Invoke("ViewMessage", new object[] { ViewMessage });
            return (ViewMessageResponse)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("Confirm", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ok", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
        public ok Confirm([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")] Confirm Confirm)
        {
            object[] results = this.Invoke("Confirm", new object[] { Confirm });
            return (ok)results[0];
        }
    }

    /// <summary>
    /// Asks for the next message of a queue (empty: the connection's own input queue).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ReceiveMessage
    {
        public string Queue { get; set; }
    }

    /// <summary>
    /// Header of the next message; no MessageEntry when the queue is empty.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ReceiveMessageResponse
    {
        public MessageEntryType MessageEntry { get; set; }
        public string MessageFileName { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ViewMessage
    {
        public string TransferID { get; set; }
    }

    /// <summary>
    /// The whole message: entry, header and content parts.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ViewMessageResponse
    {
        public MessageEntryType MessageEntry { get; set; }
        public MessageHeaderType MessageHeader { get; set; }
        [XmlElement("Content")]
        public ContentType[] Content { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class MessageHeaderType
    {
        [XmlElement("Recipient")]
        public RecipientType[] Recipient { get; set; }
        public MessageHeaderOptionsType Options { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class MessageHeaderOptionsType
    {
        public int Priority { get; set; }
        [XmlIgnore]
        public bool PrioritySpecified { get; set; }
        public System.DateTime SendTime { get; set; }
        [XmlIgnore]
        public bool SendTimeSpecified { get; set; }
    }

    /// <summary>
    /// One part of the message: a file (binary) or a text body.
    /// </summary>
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ContentType
    {
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public bool IsBody { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] BinaryContent { get; set; }
        public string TextContent { get; set; }
    }

    /// <summary>
    /// Final state of a message: the server removes it from the queue (PROCESSED), keeps it for a
    /// later try (DELAYED) or puts it to the rejected messages (REJECTED).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class Confirm
    {
        public string TransferID { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] Correlation { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
    }
}
