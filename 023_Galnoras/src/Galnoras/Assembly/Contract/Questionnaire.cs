/*
 * Mutable questionnaire entity implementing IEntity, with identity, descriptive text, page layout
 * and template location each stored in a backing field behind a plain get/set property.
 */
using System;
using Galnoras.Assembly.Data;
using Galnoras.Data;

namespace Galnoras.Assembly.Contract
{
	public class Questionnaire : IEntity
	{
		private long m_id;
		private string m_guid;
		private string m_name;
		private string m_description;
		private QuestionnairePageInfo[] m_pages;
		private DateTime? m_lastmodifiedOn;
		private string m_templatePath;

		public long Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public string Guid
		{
			get { return m_guid; }
			set { m_guid = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public QuestionnairePageInfo[] Pages
		{
			get { return m_pages; }
			set { m_pages = value; }
		}

		/// <summary>
		/// Null when no modification time has been set; the backing field is named lastmodifiedOn
		/// while the property is ModifiedOn.
		/// </summary>
		public DateTime? ModifiedOn
		{
			get { return m_lastmodifiedOn; }
			set { m_lastmodifiedOn = value; }
		}

		public string TemplatePath
		{
			get { return m_templatePath; }
			set { m_templatePath = value;  }
		}
	}
}
