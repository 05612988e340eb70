using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get job options request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="UTF-8"?>
    /// <getjob_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:job id="67419" guid="JKvsjxs6W0vSNahWc+EFSw==" queued_time="2011-10-17-T15:33:37Z" scheduled_time="2011-10-17-T15:33:37Z" status="Completed">
    ///       <sw:name />
    ///         <sw:actions>
    ///           <sw:action>AsHtml</sw:action>
    ///         </sw:actions>
    ///         <sw:docs>
    ///           <sw:doc>
    ///               <sw:status>Completed</sw:status>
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
    ///      </sw:job>
    ///   </result>
    /// </getjob_response>   
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "getjob_response")]
    [XmlRoot("getjob_response", Namespace = "")]
    public class GetJobResponse : Response<GetJobResult>
    {
    }
}
