/*
 * Defines the deletedatasourcelist_response envelope; its result lists the decimal ids that were
 * deleted and any error strings.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "deletedatasourcelist_response")]
    [XmlRoot("deletedatasourcelist_response", Namespace = "")]
    public class DeleteDatasourceListResponse : Api.Contract.Response<DeleteDatasourceListResult>
    {
    }

    [DataContract]
    public class DeleteDatasourceListResult : Api.Contract.Result
    {
        /// <summary>
        /// In XML each list is a wrapper element, deletedItems or errors, holding item or error
        /// children.
        /// </summary>
        [XmlArray("deletedItems")]
        [DataMember(Name = "deletedItems")]
        [XmlArrayItem("item")]
        public decimal[] DeletedItems { get; set; }

        [DataMember(Name = "errors")]
        [XmlArray("errors")]
        [XmlArrayItem("error")]
        public string[] Errors { get; set; }
    }
}
