/*
 * Outcome of a questionnaire save: a long id, the pages and the output XML path, all settable and
 * starting at 0 or null.
 */
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	public class QuestionnaireSaveResponse
	{
		private long m_id;
		private QuestionnairePageInfo[] m_pages;
		private string m_outputXmlPath;

		public QuestionnaireSaveResponse()
		{}

		public long Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public QuestionnairePageInfo[] Pages
		{
			get { return m_pages; }
			set { m_pages = value; }
		}

		public string OutputXmlPath
		{
			get { return m_outputXmlPath; }
			set { m_outputXmlPath = value; }
		}
	}
}
