using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get term suggestions request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <suggestions_response>
    ///  <status>Ok</status>
    ///   <result>
    ///      <sw:suggestions>
    ///      <sw:suggestion>Cloud</sw:suggestion>
    ///      <sw:suggestion>Clock</sw:suggestion>
    ///      <sw:suggestion>Clone</sw:suggestion>
    ///      <sw:suggestion>Closet</sw:suggestion>
    ///      <sw:suggestion>Cleaner</sw:suggestion>
    ///      <sw:suggestion>Clever</sw:suggestion>
    ///      <sw:suggestion>Click</sw:suggestion>
    ///      <sw:suggestion>Clean</sw:suggestion>
    ///      <sw:suggestion>Close</sw:suggestion>
    ///      <sw:suggestion>Clump</sw:suggestion>
    ///     </sw:suggestions>
    ///   </result>
    /// </suggestions_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "suggestions_response")]
    [XmlRoot("suggestions_response", Namespace = "")]
    public class GetTermSuggestionsResponse : Response<GetTermSuggestionsResult>
    {
    }
}
