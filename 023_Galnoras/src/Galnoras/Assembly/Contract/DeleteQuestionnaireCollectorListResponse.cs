/*
 * Defines a list-deletion response for collectors; the result returns the deleted decimal ids and
 * the error messages as XML wrapper lists.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Uses the same delcollector_response root as the single collector and execution delete
    /// responses.
    /// </summary>
    [DataContract(Name = "delcollector_response")]
    [XmlRoot("delcollector_response", Namespace = "")]
    public class DeleteQuestionnaireCollectorListResponse : Api.Contract.Response<DeleteQuestionnaireCollectorListResult>
    {
    }

    [DataContract]
    public class DeleteQuestionnaireCollectorListResult : Api.Contract.Result
    {
        [DataMember(Name = "deletedItems")]
        [XmlArrayItem("item")]
        [XmlArray("deletedItems")]
        public decimal[] DeletedItems { get; set; }

        [XmlArrayItem("error")]
        [DataMember(Name = "errors")]
        [XmlArray("errors")]
        public string[] Errors { get; set; }
    }
}
