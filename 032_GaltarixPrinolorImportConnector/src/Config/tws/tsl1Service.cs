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
}
