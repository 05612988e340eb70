/*
 * Defines a list-deletion response for executions, whose deleted items are strings wrapped in
 * deletedItems with items children.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "delcollector_response")]
    [XmlRoot("delcollector_response", Namespace = "")]
    public class DeleteQuestionnaireExecutionListResponse : Api.Contract.Response<DeleteQuestionnaireExecutionListResult>
    {
    }

    [DataContract]
    public class DeleteQuestionnaireExecutionListResult : Api.Contract.Result
    {
        [DataMember(Name = "deletedItems")]
        [XmlArrayItem("items")]
        [XmlArray("deletedItems")]
        public string[] DeletedItems { get; set; }

        /// <summary>
        /// Errors travels under the name execution_id in both formats; in XML each string is its
        /// own execution_id element with no wrapper.
        /// </summary>
        [XmlElement("execution_id")]
        [DataMember(Name = "execution_id")]
        public string[] Errors { get; set; }
    }
}
