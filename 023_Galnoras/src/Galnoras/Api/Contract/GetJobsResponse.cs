using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{       
    /// <summary>
    /// Get jobs request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="UTF-8"?>
    /// <jobs_response xmlns="">
    ///   <status>Ok</status>
    ///   <result>
    ///     <sw:count>2</sw:count>
    ///     <sw:jobs>
    ///       <sw:job id="67419" guid="JKvsjxs6W0vSNahWc+EFSw==" queued_time="2011-10-17-T15:33:37Z" scheduled_time="2011-10-17-T15:33:37Z" status="Completed">
    ///         <sw:name />
    ///         <sw:actions>
    ///             <sw:action>AsHtml</sw:action>
    ///         </sw:actions>
    ///         <sw:docs>
    ///           <sw:doc>
    ///             <sw:status>Completed</sw:status>
    ///           </sw:doc>
    ///         </sw:docs>
    ///         <sw:output_formats>
    ///           <sw:format>HTML</sw:format>
    ///           <sw:format>Images</sw:format>
    ///         </sw:output_formats>
    ///         <sw:email_results>
    ///           <sw:email_result>
    ///             <sw:email_sent_timestamp>2011-10-17-T15:34:23Z</sw:email_sent_timestamp>
    ///           </sw:email_result>
    ///         </sw:email_results>
    ///         <sw:priority />
    ///         <sw:url_only>false</sw:url_only>
    ///       </sw:job>
    ///       <sw:job id="66185" guid="Fh3g5F8zHkCF1OltAUmElA==" queued_time="2011-10-03-T19:45:10Z" scheduled_time="2011-10-03-T19:45:10Z" status="Completed">
    ///         <sw:name />
    ///         <sw:actions>
    ///           <sw:action>AsPdf</sw:action>
    ///           <sw:action>AsHtml</sw:action>
    ///           <sw:action>AsImages</sw:action>
    ///         </sw:actions>
    ///         <sw:docs>
    ///           <sw:doc>
    ///             <sw:status>Completed</sw:status>
    ///           </sw:doc>
    ///         </sw:docs>
    ///         <sw:output_formats>
    ///           <sw:format>HTML</sw:format>
    ///           <sw:format>Images</sw:format>
    ///             <sw:format>PDF</sw:format>
    ///         </sw:output_formats>
    ///         <sw:email_results>
    ///           <sw:email_result>
    ///             <sw:email_sent_timestamp>2011-10-03-T19:45:29Z</sw:email_sent_timestamp>
    ///           </sw:email_result>
    ///         </sw:email_results>
    ///         <sw:priority />
    ///         <sw:url_only>false</sw:url_only>
    ///       </sw:job>
    ///     </sw:jobs>
    ///   </result>
    /// </jobs_response>
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("jobs_response", Namespace = "")]
    [DataContract(Name = "jobs_response")]
    public class GetJobsResponse : Response<GetJobsResult>
    {
        
    }
}
