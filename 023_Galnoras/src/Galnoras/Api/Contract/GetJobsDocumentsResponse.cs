using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get jobs documents request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// 
    /// <jobsdocs_response xmlns="">
    ///    <status>Ok</status>
    ///    <result>
    ///        <sw:count>21</sw:count>
    ///        <sw:entries>
    ///             <sw:entry>
    ///                  <sw:guid>9WGwQkFdRkOUN1mWxBaUTw==</sw:guid>
    ///                  <sw:job_status>Completed</sw:job_status>
    ///                  <sw:queued_timestamp>6-27-2011 11:34:56</sw:queued_timestamp>
    ///                  <sw:last_updated_timestamp>6-27-2011 11:34:59</sw:last_updated_timestamp>
    ///                  <sw:output_urls>
    ///                      <sw:images>
    ///                      </sw:images>
    ///                      <sw:jpg />
    ///                      <sw:xls />
    ///                      <sw:ppt />
    ///                      <sw:docx />
    ///                      <sw:xlsx />
    ///                      <sw:pptx />
    ///                      <sw:zip />
    ///                      <sw:pdb />
    ///                      <sw:xml />
    ///                      <sw:odt />
    ///                      <sw:ods />
    ///                      <sw:odp />
    ///                      <sw:tiff />
    ///                  </sw:output_urls>
    ///              </sw:entry>
    ///              <sw:entry>
    ///                  <sw:guid>8fUYiJemQkmVN2YUJwwgGQ==</sw:guid>
    ///                  <sw:job_status>Completed</sw:job_status>
    ///                  <sw:queued_timestamp>5-2-2011 17:44:1</sw:queued_timestamp>
    ///                  <sw:last_updated_timestamp>5-2-2011 17:44:3</sw:last_updated_timestamp>
    ///                  <sw:output_urls>
    ///                      <sw:images>
    ///                      </sw:images>
    ///                      <sw:jpg />
    ///                      <sw:xls />
    ///                      <sw:ppt />
    ///                      <sw:docx />
    ///                      <sw:xlsx />
    ///                      <sw:pptx />
    ///                      <sw:zip />
    ///                      <sw:pdb />
    ///                      <sw:xml />
    ///                      <sw:odt />
    ///                      <sw:ods />
    ///                      <sw:odp />
    ///                      <sw:tiff />
    ///                  </sw:output_urls>
    ///              </sw:entry>
    ///        </sw:entries>
    ///    </result>
    /// </jobsdocs_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "jobsdocs_response")]
    [XmlRoot("jobsdocs_response", Namespace = "")]    
    public class GetJobsDocumentsResponse : Response<GetJobsDocumentsResult>
    {
    }
}
