// The rest of the mcconfig (solution/feature configuration) SOAP proxy whose data types are in
// Reference.cs: the service class and the types it names, written from their users.
namespace Galtarix.PRINOLOR.ImportConnector.mcconfig {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Licence element sent as the "credentials" SOAP header with every call.
    /// </summary>
    [XmlType(Namespace="http://www.w3.org/2001/XMLSchema")]
    [XmlRoot("credentials", Namespace="http://www.obdera.com/XMLSchema/2004/tn", IsNullable=false)]
    public partial class base64Binary : SoapHeader {
        [XmlText]
        public string[] Text { get; set; }
    }

    [WebServiceBinding(Name="configBinding", Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class configService : SoapHttpClientProtocol {
        public base64Binary credentials;

        [SoapHeader("credentials")]
        [SoapDocumentMethod("EnableFeatures", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("ok", Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
        public ok EnableFeatures([XmlElement(Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")] EnableFeatures EnableFeatures) {
            object[] results = this.Invoke("EnableFeatures", new object[] { EnableFeatures });
            return ((ok)(results[0]));
        }
    }

    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class ok {
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class EnableFeaturesConfig {
        public EnableFeaturesConfigSmtpOut SmtpOut { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class EnableFeaturesConfigSmtpOutCredentials {
        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public enum EnableFeaturesConfigSmtpOutSslActive {
        NEVER,
        ALWAYS,
        ONREQUEST,
    }

    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class ReadSolutionConfigResp {
    }

    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class SaveSolutionConfigResp {
    }

    [XmlType(Namespace="http://www.obdera.com/XMLSchema/2004/mcconfig")]
    public partial class ConfigStatusType {
    }
}
