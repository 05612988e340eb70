using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get job docs request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding=""?>
    /// <jobdocs_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:guid>JKvsjxs6W0vSNahWc+EFSw==</sw:guid>
    ///      <sw:job_status>Completed</sw:job_status>
    ///      <sw:queued_timestamp>17-10-2011 11:33:37</sw:queued_timestamp>
    ///      <sw:last_updated_timestamp>17-10-2011 11:34:28</sw:last_updated_timestamp>
    ///      <sw:progressbar_permalink>http://staging.example.com/jobs?id=67419</sw:progressbar_permalink>
    ///      <sw:output_urls>
    ///        <sw:images>
    ///        </sw:images>
    ///        <sw:xls />
    ///     </sw:output_urls>
    ///  </result>
    /// </jobdocs_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "jobdocs_response")]
    [XmlRoot("jobdocs_response", Namespace = "")]
    public class GetJobDocumentsResponse : Response<GetJobDocumentsResult>
    {
    }
}
