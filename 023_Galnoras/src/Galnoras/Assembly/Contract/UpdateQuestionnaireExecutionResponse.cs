using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a response to a request to update questionnaire execution.
    /// </summary>
    [DataContract(Name = "updqexec_response")]
    [XmlRoot("updqexec_response", Namespace = "")]
    public class UpdateQuestionnaireExecutionResponse : Response<UpdateQuestionnaireExecutionResult>
    {
    }
}
