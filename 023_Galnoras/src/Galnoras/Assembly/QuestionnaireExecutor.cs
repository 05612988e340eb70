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
    /// Provides methods to execute questionnaires
    /// </summary>
    public sealed class QuestionnaireExecutor : IQuestionnaireExecutor, IDisposable
    {
        /// <summary>
        /// Path to source file with questionnaire.
        /// </summary>
        private readonly string srcTemplatePath;

        /// <summary>
        /// Optional path to metadata xml-file
        /// </summary>
        private readonly string metadataPath;

        /// <summary>
        /// Path to temp file, where descendant fields are edited.
        /// </summary>
        private readonly string tmpTemplatePath;

        /// <summary>
        /// Merged questionnaire
        /// </summary>
        private QuestionnaireMergeInfo questionnaire;

        /// <summary>
        /// Datasource fields
        /// </summary>
        private ReadOnlyCollection<DatasourceField> fields;

        /// <summary>
        /// <see cref="IGalnorasAssemblyService"/> instance
        /// </summary>
        private readonly IGalnorasAssemblyService service;

        /// <summary>
        /// Disposed flag for deconstructor call
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Constructor for create questionnaire executor
        /// </summary>
        /// <param name="templatePath">Full path to Word template in the file system</param>
        /// <param name="metadataPath">Full path to XML file with questionnaire state</param>
        public QuestionnaireExecutor(string templatePath, string metadataPath)
        {
            // Unlike the builder, the template is not checked for existence here. A missing file
            // surfaces from File.Copy as FileNotFoundException.
            if (string.IsNullOrEmpty(templatePath))
            {
                throw new ArgumentNullException("templatePath", "Template path is null.");
            }

            srcTemplatePath = templatePath;
            this.metadataPath = metadataPath;

            // Copy template and init original template path
            var extension = Path.GetExtension(templatePath);
            var tempDir = Path.GetTempPath();
            // Same naming as the builder: a random stem plus the template's extension, placed in
            // the temp folder.
            var uniqueName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + extension;
            this.tmpTemplatePath = Path.Combine(tempDir, uniqueName);
            File.Copy(srcTemplatePath, this.tmpTemplatePath);

            try
            {
                this.service = ObjectFactory.GetInstance<IGalnorasAssemblyService>();

                // Init needs the service, so it must stay after the service is resolved.
                this.Init();
            }
            catch
            {
                File.Delete(this.tmpTemplatePath);
                throw;
            }
        }

        /// <summary>
        /// Constructor for create questionnaire executor
        /// </summary>
        /// <param name="templatePath">Full path to Word template in the file system</param>
        public QuestionnaireExecutor(string templatePath) : this(templatePath, null)
        {
        }

        /// <summary>
        /// Gets read only collection of datasource fields
        /// </summary>
        public ReadOnlyCollection<DatasourceField> DatasourceFields
        {
            get
            {
                return this.fields;
            }
        }

        /// <summary>
        /// Merges questionnaire
        /// </summary>
        /// <param name="outputPath">Path to file with result.</param>
        /// <param name="outputFormat">Format of output file. If not set, format will be calculated automatically by output path.</param>
        public void Merge(string outputPath, Common.FileType? outputFormat)
        {
            var options = new QuestionnaireMergeOptions
                          {
                              Fields = this.DatasourceFields.ToArray(), 
                              TemplatePath = this.tmpTemplatePath, 
                              OutputPath = outputPath, 
                              OutputFormat = outputFormat
                          };

            this.service.MergeQuestionnaire(options);
        }

        /// <summary>
        /// Merges questionnaire
        /// </summary>
        /// <param name="outputPath">Path to file with result.</param>
        public void Merge(string outputPath)
        {
            this.Merge(outputPath, null);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~QuestionnaireExecutor()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name='disposing'></param>
        protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (File.Exists(this.tmpTemplatePath))
                    {
                        File.Delete(this.tmpTemplatePath);
                    }
                }

                this.disposed = true;
            }
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Init builder with file content
        /// </summary>
        private void Init()
        {
            // With the one-argument constructor, metadataPath is null. Any null result is reported
            // as AssemblyException.
            this.questionnaire = this.service.GetQuestionnaireFromXml(this.metadataPath);
            if (this.questionnaire == null)
            {
                throw new AssemblyException("Failed to load questionnaire from xml");
            }

            List<DatasourceField> fields;
            // DataSource must not be null. A non-empty saved data source is used as is, and Pages
            // are then ignored.
            if (this.questionnaire.DataSource.Length > 0)
            {
                fields = this.questionnaire.DataSource.ToList();
            }
            else
            {
                fields = new List<DatasourceField>();
                // Fields are built in page order, then question order within each page.
                foreach (var page in this.questionnaire.Pages)
                {
                    foreach (var question in page.Questions)
                    {
                        DatasourceFieldType ft;
                        switch (question.Type)
                        {
                            case QuestionType.GenericText:
                            case QuestionType.MultipleChoiceSingleAnswer:
                            case QuestionType.MultipleChoiceMultipleAnswers:
                            case QuestionType.MultilineText:
                                // Choice and multiline answers are all carried as plain text.
                                ft = DatasourceFieldType.Text;
                                break;
                            case QuestionType.Binary:
                                ft = DatasourceFieldType.Binary;
                                break;
                            case QuestionType.Boolean:
                                ft = DatasourceFieldType.Boolean;
                                break;
                            case QuestionType.Integer:
                                ft = DatasourceFieldType.Integer;
                                break;
                            default:
                                // Continues the inner loop, so questions of any other type get no
                                // data source field.
                                continue;
                        }

                        var f = new DatasourceField
                                {
                                    Name = question.Field, 
                                    Values = new string[0], 
                                    Type = ft,
                                    ContentType = null
                                };

                        fields.Add(f);
                    }
                }
            }

            this.fields = new ReadOnlyCollection<DatasourceField>(fields);
        }
    }
}
