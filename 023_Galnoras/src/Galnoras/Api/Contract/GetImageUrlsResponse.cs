using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get images URLs request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <url_response>
    ///  <status>Ok</status>
    ///   <result>
    ///      <sw:image_urls>
    ///     </sw:image_urls>
    ///   </result>
    /// </url_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "url_response")]
    [XmlRoot("url_response", Namespace = "")]
    public class GetImageUrlsResponse : Response<GetImageUrlsResult>
    {
    }
}
