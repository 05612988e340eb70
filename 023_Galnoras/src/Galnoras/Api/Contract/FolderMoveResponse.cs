using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Move folder response
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="UTF-8"?>
    /// <foldermove_response>
    ///  <status>Ok</status>
    ///  <result>
    ///    <sw:from_path>/Folder1</sw:from_path>
    ///    <sw:to_path>/TestDownload/Folder1</sw:to_path>
    ///  </result>
    /// </foldermove_response>
    /// ]]>
    /// </code>
    /// </example>
    [DataContract(Name = "foldermove_response")]
    [XmlRoot("foldermove_response", Namespace = "")]
    public class FolderMoveResponse : Response<FolderMoveResult>
    {
    }
}
