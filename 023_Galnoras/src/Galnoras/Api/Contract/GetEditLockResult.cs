using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get document edit lock request result
    /// </summary>
    [DataContract]
    public class GetEditLockResult : Result
    {
        /// <summary>
        /// Gets or sets API id of document for which edit lock has been acquired
        /// </summary>
        /// <value>The document GUI.</value>
        [XmlElement("doc_guid")]
        [DataMemberAttribute(Name = "doc_guid")]
        public string DocumentGuid { get; set; }

        /// <summary>
        /// Gets or sets id of the file for edit lock
        /// </summary>
        /// <value>The file id.</value>
        [XmlElement("file_id")]
        [DataMemberAttribute(Name = "file_id")]
        public string FileId { get; set; }
        
        /// <summary>
        /// Gets or sets url of the edit API sandbox
        /// </summary>
        /// <value>The edit URL.</value>
        [XmlElement("edit_url")]
        [DataMemberAttribute(Name = "edit_url")]
        public string EditUrl { get; set; }
    }
}
