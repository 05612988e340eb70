using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a response to a request for template fields.
    /// </summary>
    [DataContract(Name = "templatefields_response"), XmlRoot("templatefields_response", Namespace = "")]
    public class TemplateFieldsResponse : Response<TemplateFieldsResult>
    {
    }
}
