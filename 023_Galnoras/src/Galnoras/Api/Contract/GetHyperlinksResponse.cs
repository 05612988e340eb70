using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get links request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <hlinks_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:document_id>1802433</sw:document_id>
    ///     <sw:links>
    ///    </sw:links>
    ///  </result>
    /// </hlinks_response>
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("hlinks_response", Namespace = "")]
    [DataContract(Name = "hlinks_response")]
    public class GetHyperlinksResponse : Response<GetHyperlinksResult>
    {
    }
}
