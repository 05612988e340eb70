using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a response to a request to update questionnaire.
    /// </summary>
    [DataContract(Name = "updatequestionnaire_response"), XmlRoot("updatequestionnaire_response", Namespace = "")]
    public class UpdateQuestionnaireResponse : Response<UpdateQuestionnaireResult>
    {
    }
}
