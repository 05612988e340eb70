namespace Galnoras.Assembly
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;

    using Galnoras.Assembly.Contract;
    using Galnoras.Assembly.Data;
    using Galnoras.Assembly.Exceptions;

    using StructureMap;

    /// <summary>
    /// Provides methods to create questionnaire templates
    /// </summary>
    public sealed class QuestionnaireBuilder : IQuestionnaireBuilder, IDisposable
    {
        /// <summary>
        /// Full path to Word template in the file system
        /// </summary>
        private readonly string templatePath;

        /// <summary>
        /// Full path to the temporary copy of the Word template
        /// </summary>
        private readonly string tempTemplatePath;

        /// <summary>
        /// Full path to XML file with questionnaire data
        /// </summary>
        private readonly string metadataPath;

        /// <summary>
        /// Name of the questionnaire template
        /// </summary>
        private string questionnaireName;

        /// <summary>
        /// Description of the questionnaire template
        /// </summary>
        private string questionnaireDescription;

        /// <summary>
        /// Read only collection of caption for template field
        /// </summary>
        private ReadOnlyCollection<QuestionInfo> questions;

        /// <summary>
        /// Read only collection of fields in template
        /// </summary>
        private readonly ReadOnlyCollection<TemplateField> fields;

        /// <summary>
        /// List of field descriptors
        /// </summary>
        private List<FieldDescriptorBase> pages;

        /// <summary>
        /// Local <see cref="IGalnorasAssemblyService"/> instance
        /// </summary>
        private readonly IGalnorasAssemblyService service;

        /// <summary>
        /// Disposed flag for deconstructor call
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Constructor for create questionnaire builder
        /// </summary>
        /// <param name="templatePath">Full path to Word template in the file system</param>
        /// <param name="metadataPath">Full path to XML file with questionnaire state</param>
        public QuestionnaireBuilder(string templatePath, string metadataPath)
        {
            // Empty strings are rejected the same way as null, and both throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(templatePath))
            {
                throw new ArgumentNullException("templatePath", "Template path is null.");
            }

            // The template must exist before the StructureMap container is asked for the service,
            // so a bad path fails without touching the container.
            if (!File.Exists(templatePath))
            {
                throw new FileNotFoundException("Template file is not found.", templatePath);
            }

            // IGalnorasAssemblyService must already be registered with ObjectFactory before any
            // builder is constructed.
            this.service = ObjectFactory.GetInstance<IGalnorasAssemblyService>();

            // Init paths
            this.templatePath = templatePath;
            // May be null when the one-argument constructor is used. Init then skips loading, and
            // Save() derives an output path next to the template.
            this.metadataPath = metadataPath;

            // Copy template and init original template path
            var extension = Path.GetExtension(this.templatePath);
            var tempDir = Path.GetTempPath();
            // Only the random stem is kept and the template's own extension is appended, so the
            // service sees the same file type. For example, "letter.docx" becomes something like
            // "k3j2x9ab.docx" in the temp folder.
            var uniqueName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + extension;
            this.tempTemplatePath = Path.Combine(tempDir, uniqueName);
            // Without an overwrite flag, File.Copy throws if the random name already exists. The
            // copy stays on disk until Dispose is called through IDisposable, or is removed at once
            // if construction fails below.
            File.Copy(this.templatePath, this.tempTemplatePath);

            // Fields are read from the copy, not the original. They must be set before Init, which
            // builds one question per field.
            try
            {
                this.fields = new ReadOnlyCollection<TemplateField>(this.service.GetTemplatesFields(this.tempTemplatePath));
                this.Init();
            }
            catch
            {
                File.Delete(this.tempTemplatePath);
                throw;
            }
        }

        /// <summary>
        /// Constructor for create questionnaire builder
        /// </summary>
        /// <param name="templatePath">Full path to Word template in the file system</param>
        public QuestionnaireBuilder(string templatePath) : this(templatePath, null)
        {
        }

        /// <summary>
        /// Gets or sets name of the questionnaire template
        /// </summary>
        public string QuestionnaireName
        {
            get
            {
                return this.questionnaireName;
            }

            set
            {
                this.questionnaireName = value;
            }
        }

        /// <summary>
        /// Gets or sets description of the questionnaire template
        /// </summary>
        public string QuestionnaireDescription
        {
            get
            {
                return this.questionnaireDescription;
            }

            set
            {
                this.questionnaireDescription = value;
            }
        }

        /// <summary>
        /// Gets read only collection of fields in template
        /// </summary>
        public ReadOnlyCollection<TemplateField> Fields
        {
            get
            {
                return this.fields;
            }
        }

        /// <summary>
        /// Gets read only collection of caption for template field
        /// </summary>
        public ReadOnlyCollection<QuestionInfo> Questions
        {
            get
            {
                return this.questions;
            }
        }

        /// <summary>
        /// Gets a <see cref="TemplateField"/> from the template by it's name
        /// </summary>
        /// <param name="fieldName">
        /// Name of the template field
        /// </param>
        /// <param name="pageNumber">
        /// Page number of the field to get
        /// </param>
        /// <returns>
        /// <see cref="TemplateField"/> instance if exists in the template, otherwise - null
        /// </returns>
        public TemplateField GetFieldByName(string fieldName, int? pageNumber)
        {
            // A probe with only Name set, so the match depends entirely on TemplateField.Equals.
            TemplateField findingField = new TemplateField { Name = fieldName };

            // Returns the first match in Fields order. With pageNumber null, a name used on
            // several pages yields whichever comes first.
            foreach (var field in this.Fields.Where(field => field.Equals(findingField)))
            {
                if (pageNumber.HasValue && field.PageNumber != pageNumber)
                {
                    continue;
                }

                return field;
            }

            return null;
        }

        /// <summary>
        /// Gets a <see cref="QuestionInfo"/> from the questionnaire by it's name
        /// </summary>
        /// <param name="fieldName">
        /// Name of the question field
        /// </param>
        /// <returns>
        /// <see cref="QuestionInfo"/> instance if exists in the template, otherwise - null
        /// </returns>
        public QuestionInfo GetQuestionByFieldName(string fieldName)
        {
            // Comparison is ordinal and case-sensitive. If Fields holds a name twice, only the
            // first question with that name is ever returned.
            foreach (var question in this.questions)
            {
                if (question.Field == fieldName)
                {
                    return question;
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes question into questionnaire
        /// </summary>
        /// <param name="field">
        /// Answer template field
        /// </param>
        /// <param name="questionText">
        /// Displaying question text.
        /// </param>
        /// <param name="questionType">Question answer type.</param>
        /// <param name="isRequired">
        /// Required answer flag
        /// </param>
        /// <param name="hint">
        /// Hint text
        /// </param>
        public void InitQuestion(TemplateField field, string questionText, QuestionType questionType, bool isRequired, string hint = null)
        {
            // Null and empty text both throw ArgumentNullException. Hint may be null.
            if (string.IsNullOrEmpty(questionText))
            {
                throw new ArgumentNullException("questionText", "Question text is null.");
            }

            // Only field.Name is used, so any TemplateField carrying a matching name works. The
            // field itself must not be null.
            var question = this.GetQuestionByFieldName(field.Name);

            if (question == null)
            {
                throw new ArgumentException("Field not found", "field");
            }

            // The ReadOnlyCollection prevents adding or removing questions, but not changing them.
            // These edits are visible through Questions and are what Save writes.
            question.Text = questionText;
            question.Type = questionType;
            question.IsRequred = isRequired;
            question.Hint = hint;
        }

        /// <summary>
        /// Saves questionnaire on file system
        /// </summary>
        /// <param name="metadataPath">
        /// Path to resulting xml file
        /// </param>
        /// <returns>
        /// <see cref="QuestionnaireSaveResponse"/> instance with operation result data inside
        /// </returns>
        public QuestionnaireSaveResponse Save(string metadataPath)
        {
            // Every question goes onto one page, in Fields order.
            var page = new QuestionnairePageInfo
                       {
                           Questions = this.questions.ToArray()
                       };

            var options = new QuestionnaireSaveOptions
                              {
                                  TemplatePath = this.templatePath,
                                  QuestionnaireName = this.questionnaireName,
                                  QuestionnaireDescription = this.questionnaireDescription,
                                  QuestionnairePages = new[] { page },
                                  OutputXmlPath = metadataPath
                              };
            var response = this.service.CreateQuestionnaire(options);
            return response;
        }

        /// <summary>
        /// Saves questionnaire on file system
        /// </summary>
        /// <returns>
        /// <see cref="QuestionnaireSaveResponse"/> instance with operation result data inside
        /// </returns>
        public QuestionnaireSaveResponse Save()
        {
            var templateDir = Path.GetDirectoryName(this.templatePath);
            // For a template "C:\t\letter.docx" with no metadata path, the output is
            // "C:\t\letter.xml". With a metadata path, Save overwrites the file that was loaded.
            var outputPath = this.metadataPath ?? Path.Combine(templateDir, Path.GetFileNameWithoutExtension(this.templatePath) + ".xml");

            return this.Save(outputPath);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~QuestionnaireBuilder()
        {
            // The finalizer passes false, so the temporary copy is not deleted and only the flag
            // is set.
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name='disposing'></param>
        protected void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The Exists check lets disposal succeed if the temporary file was already
                    // removed.
                    if (File.Exists(this.tempTemplatePath))
                    {
                        File.Delete(this.tempTemplatePath);
                    }
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Explicit implementation: Dispose is reachable only through an IDisposable reference or a
        /// using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Init instance
        /// </summary>
        private void Init()
        {
            // When no metadata is given, name and description stay null until set through the
            // properties.
            if (!string.IsNullOrEmpty(this.metadataPath))
            {
                if (!File.Exists(this.metadataPath))
                {
                    throw new AssemblyException("Metadata is specified, but file does not exists");
                }

                var questionnaire = this.service.GetQuestionnaireFromXml(this.metadataPath);
                if (questionnaire == null)
                {
                    throw new AssemblyException("Can not read questionnaire from " + this.metadataPath);
                }

                // Only title and description come from the file. Questions are always rebuilt from
                // the template fields below, with no text, hint or required flag.
                this.questionnaireName = questionnaire.Title;
                this.questionnaireDescription = questionnaire.Description;
            }

            var questions = new List<QuestionInfo>(this.Fields.Count);
            foreach (var f in this.Fields)
            {
                // Every field type other than Binary, Boolean and Integer becomes a generic text
                // question.
                var questionType = QuestionType.GenericText;
                switch (f.FieldType)
                {
                    case TemplateFieldType.Binary:
                        questionType = QuestionType.Binary;
                        break;
                    case TemplateFieldType.Boolean:
                        questionType = QuestionType.Boolean;
                        break;
                    case TemplateFieldType.Integer:
                        questionType = QuestionType.Integer;
                        break;
                }

                var question = new QuestionInfo { Field = f.Name, Type = questionType };

                questions.Add(question);
            }

            this.questions = new ReadOnlyCollection<QuestionInfo>(questions);
        }
    }
}
