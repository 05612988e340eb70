using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a response to a request for template editor fields.
    /// </summary>
    [DataContract(Name = "template_editor_fields_response"), XmlRoot(ElementName = "template_editor_fields_response", Namespace = "")]
    public class TemplateEditorFieldsResponse : Response<TemplateEditorFieldsResult>
    {
    }
}
