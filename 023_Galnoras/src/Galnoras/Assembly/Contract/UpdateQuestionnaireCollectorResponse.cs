using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a response to a request to update questionnaire.
    /// </summary>
    [DataContract(Name = "updcollector_response"), XmlRoot("updcollector_response", Namespace = "")]
    public class UpdateQuestionnaireCollectorResponse : Response<UpdateQuestionnaireCollectorResult>
    {
    }
}
