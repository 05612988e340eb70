using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get job resource request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <job_resources_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:dates>
    ///      <sw:date>2011-09-08-T17:57:07Z</sw:date>
    ///      <sw:date>2011-09-08-T17:58:11Z</sw:date>
    ///    </sw:dates>
    ///  </result>
    /// </job_resources_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "job_resources_response")]
    [XmlRoot("job_resources_response", Namespace = "")]
    public class GetJobResourcesResponse : Response<GetJobResourcesResult>
    {
    }
}
