/*
 * Question definition with a name, a QuestionnarieDataSourceType and a string array of datasource
 * values, all marked optional in the data contract.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "questionnaire_question")]
	public class QuestionnarieQuestion
	{
		public QuestionnarieQuestion()
		{
		}

		[XmlElement("name")]
		[DataMember(Name = "name", IsRequired = false)]
		public string Name { get; set; }

		[XmlElement("datasourceType")]
		[DataMember(Name = "datasourceType", IsRequired = false)]
		public QuestionnarieDataSourceType DataSourceType { get; set; }

		/// <summary>
		/// XmlElement on an array repeats one datasource element per string, with no wrapping
		/// element.
		/// </summary>
		[XmlElement("datasource")]
		[DataMember(Name = "datasource", IsRequired = false)]
		public string[] DataSource { get; set; }
	}
}
