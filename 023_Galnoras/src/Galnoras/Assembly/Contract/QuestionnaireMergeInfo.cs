/*
 * Mutable holder for questionnaire merge data: title, description, pages and datasource fields, a
 * decimal id, and boolean flags, all with public getters and setters except IsLocked.
 */
using System;
using System.Xml.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	public class QuestionnaireMergeInfo
	{
		private String m_title;

		public String Title
		{
			get { return m_title; }
			set { m_title = value; }
		}

		private String m_description;

		public String Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		private QuestionnairePageInfo[] m_pages;

		public QuestionnairePageInfo[] Pages
		{
			get { return m_pages; }
			set { m_pages = value; }
		}

		private DatasourceField[] m_datasource;

		public DatasourceField[] DataSource
		{
			get { return m_datasource; }
			set { m_datasource = value; }
		}

		/// <summary>
		/// Starts at 0 until a caller assigns an id; it is a decimal, unlike the long id used by
		/// the Questionnaire entity.
		/// </summary>
		private decimal m_questionnaireId = 0;

		public decimal QuestionnaireId
		{
			get { return m_questionnaireId; }
			set { m_questionnaireId = value; }
		}

		private bool m_openOnCompletion;

		public bool OpenOnCompletion
		{
			get { return m_openOnCompletion; }
			set { m_openOnCompletion = value; }
		}

		private bool m_allowPrint;

		public bool AllowPrint
		{
			get { return m_allowPrint; }
			set { m_allowPrint = value; }
		}

		private bool m_allowDownload;

		public bool AllowDownload
		{
			get { return m_allowDownload; }
			set { m_allowDownload = value; }
		}

		private bool m_isExpired;

		public bool IsExpired
		{
			get { return m_isExpired; }
			set { m_isExpired = value; }
		}

		private bool m_isExecuted;

		public bool IsExecuted
		{
			get { return m_isExecuted; }
			set { m_isExecuted = value; }
		}

		private bool m_isEmailCollector;

		public bool IsEmailCollector
		{
			get { return m_isEmailCollector; }
			set { m_isEmailCollector = value; }
		}

		/// <summary>
		/// Getter only; the value defaults to false and changes only through SetLocked.
		/// </summary>
		private bool m_isLocked;

		public bool IsLocked
		{
			get { return m_isLocked; }
		}

		/// <summary>
		/// Internal, so only code in this assembly can lock or unlock; outside callers see IsLocked
		/// as read-only.
		/// </summary>
		internal void SetLocked(bool value)
		{
			m_isLocked = value;
		}
	}
}
