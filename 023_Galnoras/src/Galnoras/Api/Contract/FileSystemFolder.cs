using Galnoras.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// WS resource contains information about folder (increased).
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <sw:folder>
    ///  <id>177726</id>
    ///  <guid>xxxyyyzzz</guid>
    ///  <name>Work</name>
    ///  <dir>false</dir>
    ///  <access>4</access>
    ///  <modified_on>1338110638889</modified_on>
    ///  <created_on>1308110638889</created_on>
    ///  <folder_count>1</folder_count>
    ///  <file_count>22</file_count>
    ///  <owner>
    ///   <user_id>3888290</user_id>
    ///   <country>United States</country>
    ///   <status>1</status>
    ///   <subscription xsi:nil="true" />
    ///  </owner>
    ///  <sharers />
    /// </sw:folder>
    /// ]]>
    /// </code>
    /// </example>
    public class FileSystemFolder : FileSystemEntity
    {
        /// <summary>
        /// Gets or sets number of sub-folders in folder
        /// </summary>
        /// <value>The subfolder count.</value>
        [XmlElement("folder_count")]
        [DataMember(Name = "folder_count")]
        public int? SubfolderCount { get; set; }

        /// <summary>
        /// Gets or sets number of files in folder (doesn't count sub-folders)
        /// </summary>
        /// <value>The file count.</value>
        [XmlElement("file_count")]
        [DataMember(Name = "file_count")]
        public int? FileCount { get; set; }
    }
}
