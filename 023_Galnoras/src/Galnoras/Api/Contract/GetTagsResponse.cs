using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get tags request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <tags_response>
    ///  <status>Ok</status>
    ///   <result>
    ///      <sw:document_id>28273</sw:document_id>
    ///        <sw:tags>
    ///         <sw:tag>TAG1</sw:tag>
    ///         <sw:tag>TAG2</sw:tag>
    ///         <sw:tag>TAG3</sw:tag>
    ///      </sw:tags>
    ///   </result>
    /// </tags_response>
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("tags_response", Namespace = "")]
    [DataContract(Name = "tags_response")]
    public class GetTagsResponse : Response<GetTagsResult>
    {
    }
}
