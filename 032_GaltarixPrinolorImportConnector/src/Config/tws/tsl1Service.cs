// Client proxy of the communication server's "tsl" SOAP interface (interface properties), written
// from its callers; the generated proxy is not part of the first commit.
namespace Galtarix.PRINOLOR.ImportConnector.Config.tws
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Licence element sent as the "credentials" SOAP header with every call.
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2001/XMLSchema")]
    [XmlRoot("credentials", Namespace = "http://www.obdera.com/XMLSchema/2004/tn", IsNullable = false)]
    public partial class base64Binary : SoapHeader
    {
        [XmlText]
        public string[] Text { get; set; }
    }

    [WebServiceBinding(Name = "tsl1Binding", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class tsl1Service : SoapHttpClientProtocol
    {
        public base64Binary credentials;

        public tsl1Service()
        {
            this.Url = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Settings.Default.Galtarix_Prinolor_LanmeRa_tws_tsl1Service;
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("GetInterfaceProperties", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("InterfaceProperties", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
        public InterfaceProperties GetInterfaceProperties([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")] GetInterfaceProperties GetInterfaceProperties)
        {
            object[] results = this.Invoke("GetInterfaceProperties", new object[] { GetInterfaceProperties });
            return (InterfaceProperties)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("TestFolderExport", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ok", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
        public ok TestFolderExport([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")] TestFolderExport TestFolderExport)
        {
            object[] results = this.Invoke("TestFolderExport", new object[] { TestFolderExport });
            return (ok)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("TestSmtpConnection", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("TestSmtpConnectionResponse", Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
        public TestSmtpConnectionResponse TestSmtpConnection([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")] TestSmtpConnection TestSmtpConnection)
        {
            object[] results = this.Invoke("TestSmtpConnection", new object[] { TestSmtpConnection });
            return (TestSmtpConnectionResponse)results[0];
        }
    }

    /// <summary>
    /// Empty acknowledgement of a successful call.
    /// </summary>
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ok
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class TestFolderExport
    {
        public FolderExportType FolderExport { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class TestSmtpConnection
    {
        public TestSmtpConnectionSmtpOut SmtpOut { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class TestSmtpConnectionSmtpOut
    {
        public string SMTPHost { get; set; }

        public int TcpPort { get; set; }

        public TestSmtpConnectionSmtpOutSslActive SslActive { get; set; }

        public TestSmtpConnectionSmtpOutCredentials credentials { get; set; }

        public bool EnableOAuth2 { get; set; }

        [XmlIgnore]
        public bool EnableOAuth2Specified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum TestSmtpConnectionSmtpOutSslActive
    {
        NEVER,
        ALWAYS,
        ONREQUEST,
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class TestSmtpConnectionSmtpOutCredentials
    {
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// Reply of a connection test: the server's result document.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class TestSmtpConnectionResponse
    {
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class GetInterfaceProperties
    {
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class InterfaceProperties
    {
        public string Version { get; set; }

        [XmlElement("ExtInterfaceProperty")]
        public ExtensionFieldType[] ExtInterfaceProperty { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public partial class ExtensionFieldType
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum ConversionDetailsTypePDFACompliance
    {
        PDFA1b,
        PDFA2b,
        PDFA3b,
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws")]
    public enum ConversionDetailsTypeImageCoding
    {
        ANY,
        BW,
        GRAY,
        COLOR,
    }
}
