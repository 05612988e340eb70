using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Move folder request result
    /// </summary>
     /// <example>
    /// <code>
    /// <![CDATA[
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
    public class FolderMoveResult : Result
    {
        /// <summary>
        /// Gets or sets path to the source folder
        /// </summary>
        /// <value>From path.</value>
        [XmlElement("from_path")]
        [DataMember(Name = "from_path")]
        public string FromPath { get; set; }
        
        /// <summary>
        /// Gets or sets path to the destination folder
        /// </summary>
        /// <value>To path.</value>
        [XmlElement("to_path")]
        [DataMember(Name = "to_path")]
        public string ToPath { get; set; }       
    }
}
