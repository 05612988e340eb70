using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Reply to creating a template. Both formats use the root name create_template_response.
    /// </summary>
    [DataContract(Name = "create_template_response")]
    [XmlRoot("create_template_response", Namespace = "")]
    public class CreateQuestionnaireTemplateResponse : Api.Contract.Response<CreateQuestionnaireTemplateResult>
    {
    }

    /// <summary>
    /// Questionnaire response result
    /// </summary>
    [DataContract]
    public class CreateQuestionnaireTemplateResult : Api.Contract.Result
    {
        /// <summary>
        /// Gets or sets the document identifier.
        /// </summary>
        /// <value>The document GUID.</value>
        [DataMember(Name = "documentId")]
        [XmlElement("documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the template fields which have been defined.
        /// </summary>
        [DataMember(Name = "templateFields")]
        [XmlArray("templateFields")]
        [XmlArrayItem("field")]
        public TemplateField[] TemplateFields { get; set; }
    }
}
