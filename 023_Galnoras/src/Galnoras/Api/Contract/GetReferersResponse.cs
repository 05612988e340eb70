using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List of most popular referers request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <referers_response>
    ///  <status>Ok</status>
    ///  <result>
    ///   <referers>
    ///      <sw:referer>
    ///       <sw:request_count>410342</sw:request_count>
    ///     </sw:referer>
    ///     <sw:referer>
    ///       <sw:request_count>7816</sw:request_count>
    ///     </sw:referer>
    ///     <sw:referer>
    ///         <sw:request_count>2794</sw:request_count>
    ///     </sw:referer>
    ///   </referers>
    ///  </result>
    /// </referers_response>  
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("referers_response", Namespace = "")]
    [DataContract(Name = "referers_response")]
    public class GetReferersResponse : Response<GetReferersResult>
    {
    }
}
