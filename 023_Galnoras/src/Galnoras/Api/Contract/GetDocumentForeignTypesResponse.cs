using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// WS resource contains available file formats (file types) for library/storage item
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <fileformats_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:types>
    ///      <sw:type>PDF</sw:type>
    ///      <sw:type>DOC</sw:type>
    ///      <sw:type>XSL</sw:type>
    ///      <sw:type>PPT</sw:type>
    ///  </sw:types>
    /// </result>
    /// </fileformats_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "fileformats_response")]
    [XmlRoot("fileformats_response", Namespace = "")]
    public class GetDocumentForeignTypesResponse : Response<GetDocumentForeignTypesResult>
    {
    }
}
