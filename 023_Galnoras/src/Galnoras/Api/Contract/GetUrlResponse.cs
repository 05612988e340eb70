using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get URL request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <url_response>
    ///  <status>Ok</status>
    ///  <result>
    ///  </result>
    /// </url_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "url_response")]
    [XmlRoot("url_response", Namespace = "")]
    public class GetUrlResponse : Response<GetUrlResult>
    {
    }
}
