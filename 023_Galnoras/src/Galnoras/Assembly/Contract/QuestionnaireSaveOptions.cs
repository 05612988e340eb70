/*
 * Parameters for saving a questionnaire: its id, template and output XML paths, name, description,
 * pages and status. The six-argument constructor forwards to the seven-argument one with id 0, so
 * a save built without an id carries QuestionnaireId 0. The parameterless constructor leaves every
 * member at its type default.
 */
using System;
using Galnoras.Assembly.Data;
using Galnoras.Common;

namespace Galnoras.Assembly.Contract
{
	public class QuestionnaireSaveOptions
	{
		private long m_questionnaireId;
		private string m_templatePath;
		private string m_outputXmlPath;
        private string m_questionnaireName;
        private string m_questionnaireDescription;
        private QuestionnairePageInfo[] m_questionnairePages;
		private QuestionnaireStatus m_questionnaireStatus;

		public QuestionnaireSaveOptions()
		{
		}

		/// <summary>
		/// Assigns through the properties, so each value lands in its backing field unchanged; the
		/// pages array is stored by reference, not copied.
		/// </summary>
		public QuestionnaireSaveOptions(long questionnaireId, String templatePath, String outputXmlPath,
			String questionnaireName, String questionnaireDescription, QuestionnairePageInfo[] pages, QuestionnaireStatus status)
		{
			QuestionnaireId = questionnaireId;
			TemplatePath = templatePath;
			OutputXmlPath = outputXmlPath;
			QuestionnaireName = questionnaireName;
			QuestionnaireDescription = questionnaireDescription;
			QuestionnairePages = pages;
			QuestionnaireStatus = status;
		}

		/// <summary>
		/// Id-less form: for example, new QuestionnaireSaveOptions("a", "b", "n", "d", pages, s)
		/// yields QuestionnaireId 0 with the other six values as given.
		/// </summary>
		public QuestionnaireSaveOptions(String templatePath, String outputXmlPath, String questionnaireName, 
			String questionnaireDescription, QuestionnairePageInfo[] pages, QuestionnaireStatus status)
			: this(0, templatePath, outputXmlPath, questionnaireName, questionnaireDescription, pages, status)
		{
		}

		public long QuestionnaireId
		{
			get { return m_questionnaireId; }
			set { m_questionnaireId = value; }
		}

		public string TemplatePath
		{
			get { return m_templatePath; }
			set { m_templatePath = value; }
		}

		public string OutputXmlPath
		{
			get { return m_outputXmlPath; }
			set { m_outputXmlPath = value; }
		}

        public string QuestionnaireName
        {
            get { return m_questionnaireName; }
            set { m_questionnaireName = value; }
        }

        public string QuestionnaireDescription
        {
            get { return m_questionnaireDescription; }
            set { m_questionnaireDescription = value; }
        }

        public QuestionnairePageInfo[] QuestionnairePages
        {
            get { return m_questionnairePages; }
            set { m_questionnairePages = value; }
        }

		public QuestionnaireStatus QuestionnaireStatus
		{
			get { return m_questionnaireStatus; }
			set { m_questionnaireStatus = value; }
		}
    }
}
