/*
 * Result pairing a document id, held here as a string rather than a decimal, with the template
 * editor fields, each serialized as a field element.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireTemplateResult : Api.Contract.Result
	{
		public GetQuestionnaireTemplateResult()
		{ }

		[XmlElement("documentId")]
		[DataMember(Name = "documentId")]
		public string DocumentId { get; set; }

		[XmlArray("templateEditorFields")]
		[XmlArrayItem("field")]
		[DataMember(Name = "templateEditorFields")]
		public TemplateEditorField[] TemplateEditorFields { get; set; }
	}
}
