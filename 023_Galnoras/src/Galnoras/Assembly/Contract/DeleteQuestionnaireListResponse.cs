/*
 * Defines the deletequestionnaire_response envelope, with no XML namespace, around a
 * DeleteQuestionnaireListResult.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "deletequestionnaire_response")]
    [XmlRoot("deletequestionnaire_response", Namespace = "")]
    public class DeleteQuestionnaireListResponse : Api.Contract.Response<DeleteQuestionnaireListResult>
    {
    }
}
