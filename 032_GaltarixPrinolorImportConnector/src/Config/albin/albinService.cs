// Client proxy of the communication server's "albin" SOAP interface (inputs: mailbox, fax and
// folder inputs, their test, list and status), written from its callers; the generated proxy
// class and its data types are not part of the first commit (mb_proxy.cs holds its enumerations).
namespace Galtarix.PRINOLOR.ImportConnector.Config.albin
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "albinBinding", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class albinService : SoapHttpClientProtocol
    {
        public base64Binary credentials;

        public albinService()
        {
            this.Url = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Settings.Default.Galtarix_Prinolor_LanmeRa_albin_albinService;
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("InputTest", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("inputtestres", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
        public inputtestres InputTest([XmlElement("InputSettings", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] InputSettingsType InputSettings)
        {
            object[] results = this.Invoke("InputTest", new object[] { InputSettings });
            return (inputtestres)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("GetFaxUserList", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlArray("UserList", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
        [return: XmlArrayItem("User", IsNullable = false)]
        public UserListUser[] GetFaxUserList([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] GetUserList GetUserList)
        {
            object[] results = this.Invoke("GetFaxUserList", new object[] { GetUserList });
            return (UserListUser[])results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("GetFaxServerProperties", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ServerProperties", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
        public ServerProperties GetFaxServerProperties([XmlElement(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] GetServerProperties GetServerProperties)
        {
            object[] results = this.Invoke("GetFaxServerProperties", new object[] { GetServerProperties });
            return (ServerProperties)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("getstatus", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getstatusres", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
        public getstatusres GetStatus([XmlElement("getstatus", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] object getstatus)
        {
            object[] results = this.Invoke("GetStatus", new object[] { getstatus });
            return (getstatusres)results[0];
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("inputlist-reset", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        public void InputlistReset([XmlElement("inputlistreset", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] object inputlistreset)
        {
            this.Invoke("InputlistReset", new object[] { inputlistreset });
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("inputlist-add", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        public void InputlistAdd([XmlElement("InputSettings", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] InputSettingsType InputSettings)
        {
            this.Invoke("InputlistAdd", new object[] { InputSettings });
        }

        [SoapHeader("credentials")]
        [SoapDocumentMethod("inputlist-update", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        public void InputlistUpdate([XmlElement("InputSettings", Namespace = "http://www.obdera.com/XMLSchema/2004/albin")] InputSettingsType InputSettings)
        {
            this.Invoke("InputlistUpdate", new object[] { InputSettings });
        }
    }

    /// <summary>
    /// Settings of one input as the server keeps them: general part and the kind-specific part
    /// (mail server, fax server or watched folder).
    /// </summary>
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class InputSettingsType
    {
        public InputSettingsTypeGeneral general { get; set; }

        public SpecificSettingsType specific { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class InputSettingsTypeGeneral
    {
        public string DisplayName { get; set; }

        public string PassiveInputId { get; set; }

        public string IdlePollCycle { get; set; }

        public string credentials { get; set; }

        public bool EnableOAuth2 { get; set; }

        [XmlIgnore]
        public bool EnableOAuth2Specified { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class SpecificSettingsType
    {
        [XmlElement("MailServer", typeof(MbMailServerType))]
        [XmlElement("FaxServer", typeof(FaxServerType))]
        [XmlElement("WatchedFolder", typeof(WatchedFolderType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class MbMailServerType
    {
        public string Host { get; set; }
        public string Port { get; set; }
        public MbMailServerTypeProtocol Protocol { get; set; }
        public MbMailServerTypeTsl Tsl { get; set; }
        public MbMailServerTypeMode Mode { get; set; }
        public bool KeepOnServer { get; set; }
        public bool EnableImpersonation { get; set; }
        public string PollFolder { get; set; }
        public string ProcessedFolder { get; set; }
        public bool EwsEnableNTLM { get; set; }
        public bool LeaveMessagesUnread { get; set; }
        public string ClientId { get; set; }
        public string TenantId { get; set; }
        public bool PollSubFolders { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class FaxServerType
    {
        public ServerInfoType ServerInfo { get; set; }

        public FilterType Filter { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class ServerInfoType
    {
        public string Path { get; set; }

        public ServerInfoTypeType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        public ServerInfoTypeMode Mode { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class FilterType
    {
        [XmlArrayItem("UserId", IsNullable = false)]
        public string[] UserIdList { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class WatchedFolderType
    {
        public string WatchedPath { get; set; }
        public string FileSearchMask { get; set; }
        public WatchedFolderTypeFileDetectionMode FileDetectionMode { get; set; }
        public WatchedFolderTypeFileImportMode FileImportMode { get; set; }
        public WatchedFolderTypeSubfolderProcessing SubfolderProcessing { get; set; }
        public uint MaxSubfolderLevel { get; set; }
        public bool DeleteEmptyFolderStructures { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class WatchedFolderTypeFileDetectionMode
    {
        public WatchedFolderTypeFileDetectionModeMode Mode { get; set; }
        public uint SecondsToAllow { get; set; }
        public string TriggerChangeToExtension { get; set; }
        public bool IncludeTriggerFileContent { get; set; }
        [XmlIgnore]
        public bool IncludeTriggerFileContentSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class WatchedFolderTypeFileImportMode
    {
        public int Mode { get; set; }
    }

    /// <summary>
    /// Status of every registered input.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class getstatusres
    {
        [XmlElement("input")]
        public getstatusresInput[] input { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class getstatusresInput
    {
        public InputSettingsType settings { get; set; }
        public MbStatusType status { get; set; }
    }

    /// <summary>
    /// Result of an input test: the server's status of the input.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class inputtestres
    {
        public MbStatusType status { get; set; }
    }

    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class MbStatusType
    {
        public MbStatusTypeStatus Status { get; set; }

        public string ErrorString { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class GetServerProperties
    {
        public GetServerPropertiesFaxserver faxserver { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class GetServerPropertiesFaxserver
    {
        public ServerInfoType ServerInfo { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class ServerProperties
    {
        public string Type { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class GetUserList
    {
        public GetUserListFaxserver faxserver { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class GetUserListFaxserver
    {
        public ServerInfoType ServerInfo { get; set; }

        public string Group { get; set; }

        public string UserId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.obdera.com/XMLSchema/2004/albin")]
    public partial class UserListUser
    {
        public string UserId { get; set; }

        [XmlArrayItem("Extension", IsNullable = false)]
        public string[] ExtensionList { get; set; }
    }
}
