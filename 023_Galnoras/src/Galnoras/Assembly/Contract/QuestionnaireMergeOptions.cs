/*
 * Options for a merge run that identify the source by questionnaire id, by template path, or both,
 * along with an output path, datasource fields, posted images and an optional output format. The
 * five-argument constructors fill one source and pass null for the other to the six-argument
 * constructor, which assigns every property; the parameterless constructor leaves all of them
 * null.
 */
using System;
using Galnoras.Assembly.Data;
using Galnoras.Common;

namespace Galnoras.Assembly.Contract
{
	public class QuestionnaireMergeOptions
	{
		public QuestionnaireMergeOptions()
		{ }

		/// <summary>
		/// Template form: QuestionnaireId ends up null. A bare null as the first argument fits both
		/// five-argument overloads and will not compile without a cast.
		/// </summary>
		public QuestionnaireMergeOptions(String templatePath, String outputPath, DatasourceField[] fields,
			PostedImage[] images, FileType? outputFormat)
			: this(null, templatePath, outputPath, fields, images, outputFormat)
		{ }

		/// <summary>
		/// Id form: TemplatePath ends up null.
		/// </summary>
		public QuestionnaireMergeOptions(int? questionnaireId, String outputPath, DatasourceField[] fields, 
			PostedImage[] images, FileType? outputFormat)
			: this(questionnaireId, null, outputPath, fields, images, outputFormat)
		{ }

		public QuestionnaireMergeOptions(int? questionnaireId, String templatePath, String outputPath, DatasourceField[] fields, 
			PostedImage[] images, FileType? outputFormat)
		{
			QuestionnaireId = questionnaireId;
			TemplatePath = templatePath;
			OutputPath = outputPath;
			Fields = fields;
			Images = images;
			OutputFormat = outputFormat;
		}

		private int? m_questionnaireId;

		public int? QuestionnaireId
		{
			get { return m_questionnaireId; }
			set { m_questionnaireId = value; }
		}

		private String m_templatePath;

		public String TemplatePath
		{
			get { return m_templatePath; }
			set { m_templatePath = value; }
		}

		private String m_outputPath;

		public String OutputPath
		{
			get { return m_outputPath; }
			set { m_outputPath = value; }
		}

		private DatasourceField[] m_fields;

		public DatasourceField[] Fields
		{
			get { return m_fields; }
			set { m_fields = value; }
		}

		private PostedImage[] m_images;

		public PostedImage[] Images
		{
			get { return m_images; }
			set { m_images = value; }
		}

		private FileType? m_outputFormat;

		public FileType? OutputFormat
		{
			get { return m_outputFormat; }
			set { m_outputFormat = value; }
		}
	}
}
