// Client proxy of the communication server's fax SOAP interface (user list), written from its
// callers; the generated proxy is not part of the first commit.
namespace Galtarix.PRINOLOR.ImportConnector.Config.tws_fax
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

    [WebServiceBinding(Name = "faxBinding", Namespace = "http://www.obdera.com/XMLSchema/2004/tws/fax")]
    public partial class faxService : SoapHttpClientProtocol
    {
        public base64Binary credentials;

        [SoapHeader("credentials")]
        [SoapDocumentMethod("GetUserList", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlArray("UserList", Namespace = "http://www.obdera.com/XMLSchema/2004/tws/fax")]
        [return: XmlArrayItem("User", IsNullable = false)]
        public UserListUser[] GetUserList([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/tws/fax")] GetUserList GetUserList)
        {
            object[] results = this.Invoke("GetUserList", new object[] { GetUserList });
            return (UserListUser[])results[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws/fax")]
    public partial class GetUserList
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/tws/fax")]
    public partial class UserListUser
    {
        public string UserId { get; set; }

        [XmlArrayItem("Extension", IsNullable = false)]
        public string[] ExtensionList { get; set; }
    }
}
