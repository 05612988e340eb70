using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get document edit lock response
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <addlock_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:doc_guid>DBC921F6-41F4-4E93-B515-35E94998B017</sw:doc_guid>
    ///    <sw:file_id>1804808</sw:file_id>
    ///  </result>
    /// </addlock_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "addlock_response")]
    [XmlRoot("addlock_response", Namespace = "")]
    public class GetEditLockResponse : Response<GetEditLockResult>
    {
    }
}
