using Galnoras.Assembly.Contract;
using Galnoras.Assembly.Data;
using Galnoras.Assembly.Exceptions;
using Galnoras.Common;
using StructureMap;
using System;
using System.Diagnostics;
using System.Linq;

namespace Galnoras.Assembly
{
    /// <summary>
    /// Galnoras assembly service
    /// </summary>
    public class GalnorasAssemblyService : IGalnorasAssemblyService
    {
        /// <summary>
        /// Hidden from debugger variable windows; the engine is reached only through the wrappers
        /// below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AssemblyEngine engine;

        /// <summary>
        /// The engine is resolved from the StructureMap container once per service instance. The
        /// container must be able to build AssemblyEngine before this constructor runs.
        /// </summary>
        public GalnorasAssemblyService()
        {
            engine = ObjectFactory.GetInstance<AssemblyEngine>();
        }

        /// <summary>
        /// Get document type
        /// </summary>
        /// <param name="filePath">filepath</param>
        /// <returns>DocumentType</returns>
        public DocumentType GetDocumentType(string filePath)
        {
            // This wrapper has no separate catch for TrialQuottaExceededException, so here a
            // trial-limit error also comes back wrapped in a new AssemblyException.
            try
            {
                return engine.GetDocumentType(filePath);
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Determines whether file has supported format
        /// </summary>
        /// <param name="filePath">filepath</param>
        /// <returns>true if file has supported format</returns>
        public bool IsSupportedFormat(string filePath)
        {
            try
            {
                return engine.IsSupportedFormat(filePath);
            }
            catch (TrialQuottaExceededException)
            {
                // TrialQuottaExceededException derives from AssemblyException, so this catch has
                // to stay above the general one or trial errors would be wrapped; throw; keeps the
                // original stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped anew, including an AssemblyException coming from
                // the engine. The message is copied and the original is kept as InnerException.
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Determines whether template has correct merge fields.
        /// </summary>
        /// <param name="templatePath">template file path.</param>
        /// <returns>true if template is valid.</returns>
        public bool HasFields(string templatePath)
        {
            try
            {
                return engine.HasFields(templatePath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Replaces template fields to format reconigzed by assembly engine
        /// </summary>
        /// <param name="filePath">File location</param>
        public bool PrepareTemplate(string filePath)
        {
            try
            {
                return engine.PrepareTemplate(filePath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get template's fields
        /// </summary>
        /// <param name="templatePath">file path</param>
        /// <returns>array of TemplateField</returns>
        public TemplateField[] GetTemplatesFields(string templatePath)
        {
            try
            {
                return engine.GetTemplatesFields(templatePath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Create new questionnaire object
        /// </summary>
        /// <param name="options">Options used for questionnaire saving</param>
        /// <returns>GUID of saved questionnaire</returns>
        public QuestionnaireSaveResponse CreateQuestionnaire(QuestionnaireSaveOptions options)
        {
            try
            {
                // These checks sit inside the try, so callers get an AssemblyException whose
                // InnerException is this ArgumentException. A null options object fails here with
                // a NullReferenceException, wrapped the same way.
                if (String.IsNullOrWhiteSpace(options.TemplatePath))
                    throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, FileExceptionMessages.FileNotFoundMessage);

                // Only a null page array is refused; an empty array is passed on to the engine as
                // is. OutputXmlPath, name and description are not checked here.
                if (options.QuestionnairePages == null)
                    throw new ArgumentException(ExceptionMessages.EmptyQuestionnaireDefinitionsMessage, ExceptionMessages.EmptyQuestionnaireDefinitionsMessage);

                return engine.CreateQuestionnaire(options.TemplatePath, options.OutputXmlPath, options.QuestionnaireName, options.QuestionnaireDescription, options.QuestionnairePages, options.QuestionnaireStatus);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get questionnaire info by file ID
        /// </summary>
        /// <param name="id">file ID</param>
        /// <returns>QuestionnaireMergeInfo object</returns>
        public QuestionnaireMergeInfo GetQuestionnaire(long id)
        {
            try
            {
                return engine.GetQuestionnaire(id);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get questionnaire info by GUID
        /// </summary>
        /// <param name="guid">file GUID</param>
        /// <returns>QuestionnaireMergeInfo object</returns>
        public QuestionnaireMergeInfo GetQuestionnaire(string guid)
        {
            try
            {
                return engine.GetQuestionnaire(guid);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get questionnaire info by XMLPath
        /// </summary>
        /// <param name="questionnaireXmlPath">questionnaire XML file path</param>
        /// <returns>QuestionnaireMergeInfo object</returns>
        public QuestionnaireMergeInfo GetQuestionnaireFromXml(string questionnaireXmlPath)
        {
            try
            {
                return engine.GetQuestionnaireFromXml(questionnaireXmlPath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Merge questionnaire and template to output file
        /// </summary>
        /// <param name="options">Options used for merge questionnaire with template</param>
        /// <returns>Merged content</returns>
        public string MergeQuestionnaire(QuestionnaireMergeOptions options)
        {
            try
            {
                // A questionnaire id takes precedence: when it is set, TemplatePath is neither
                // checked nor used.
                if (options.QuestionnaireId.HasValue)
                    return engine.MergeQuestionnaire(options.QuestionnaireId.Value, options.OutputPath, options.Fields, options.Images, options.OutputFormat);


                // The template path is required only on the branch without an id.
                if (String.IsNullOrWhiteSpace(options.TemplatePath))
                    throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, options.TemplatePath);

                return engine.MergeQuestionnaire(options.TemplatePath, options.OutputPath, options.Fields, options.Images, options.OutputFormat);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get all editable fields and it's descriptions from template
        /// </summary>
        /// <param name="templatePath">template file path</param>
        public TemplateEditorFieldsResult GetTemplateEditorData(string templatePath)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(templatePath))
                    throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, templatePath);

                // Returns the whole editor result; GetTemplateEditorFields below makes the same
                // engine call and keeps only Fields.
                return engine.GetTemplateEditorFields(templatePath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }


        /// <summary>
        /// Get template editor fields list source file
        /// </summary>
        /// <param name="templatePath">template file path.</param>
        public TemplateEditorField[] GetTemplateEditorFields(string templatePath)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(templatePath))
                    throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, templatePath);

                // A null result from the engine surfaces as a NullReferenceException wrapped in
                // AssemblyException.
                var fields = engine.GetTemplateEditorFields(templatePath).Fields;
                return fields;
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets template editor field in source file. Null if not found
        /// </summary>
        /// <param name="templatePath">template file path.</param>
        public TemplateEditorField GetField(string templatePath, string fieldName)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(templatePath))
                    throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, templatePath);

                if (String.IsNullOrWhiteSpace(fieldName))
                    throw new ArgumentException(ExceptionMessages.EmptyFieldNameMessage, fieldName);

                var field = engine.GetField(templatePath, fieldName);
                return field;
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// True when GetField returns a field. There is no try here: a blank path or field name
        /// throws AssemblyException instead of returning false.
        /// </summary>
        public bool IsFieldExist(string templatePath, string fieldName)
        {
            var field = GetField(templatePath, fieldName);
            return field != null;
        }

        /// <summary>
        /// Update template and save to file
        /// </summary>
        /// <param name="options">Options used for save template</param>
        /// <returns>true if saving was successful</returns>
        public TemplateEditorField[] SaveTemplate(TemplateSaveOptions options)
        {
            try
            {
                // Null options become an ArgumentException, which the catch below wraps. Unlike
                // the overload below, the input path is not checked here.
                if (options == null)
                    throw new ArgumentException();
                return engine.SaveTemplate(options.InputPath, options.Fields, options.OutputPath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Save template
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="inserting">array of fields to add to source file</param>
        /// <param name="updating">array of fields to replace source file fields</param>
        /// <param name="deleting">array of fields to remove from source file</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public TemplateEditorField[] SaveTemplate(string filePath, TemplateEditorField[] inserting, TemplateEditorField[] updating, TemplateEditorField[] deleting, string outputPath = null)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(filePath))
                    throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, filePath);
                // Any of the three arrays may be null; the single-purpose helpers below pass null
                // for the two they do not use.
                return engine.SaveTemplate(filePath, inserting, updating, deleting, outputPath);
            }
            catch (TrialQuottaExceededException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AssemblyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Add single field to source file
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="field">field to add</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public bool AddField(string filePath, TemplateEditorField field, string outputPath = null)
        {
            // These checks run outside any try, so the ArgumentException reaches the caller
            // unwrapped. The same blank path passed to AddFields instead arrives as an
            // AssemblyException.
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, filePath);

            if (field == null)
                throw new ArgumentException(ExceptionMessages.NullFieldMessage);

            // The single field goes through the batch path as a one-element array.
            return this.AddFields(filePath, new[] { field }, outputPath);
        }

        /// <summary>
        /// Add array of fields to source file
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="fields">array of TemplateEditorFields to add</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public bool AddFields(string filePath, TemplateEditorField[] fields, string outputPath = null)
        {
            // Success means only that the engine returned a non-null array; fields itself is not
            // checked for null or emptiness here.
            var result = SaveTemplate(filePath, fields, null, null, outputPath);
            return result != null;
        }

        /// <summary>
        /// Update single field in source file
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="field">field to replace</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public bool UpdateField(string filePath, TemplateEditorField field, string outputPath = null)
        {
            // Checked outside any try, so these ArgumentExceptions reach the caller unwrapped, as
            // in AddField.
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, filePath);

            if (field == null)
                throw new ArgumentException(ExceptionMessages.NullFieldMessage);

            return this.UpdateFields(filePath, new[] { field }, outputPath);
        }

        /// <summary>
        /// Update array of fields in source file
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="fields">array of TemplateEditorFields to replace</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public bool UpdateFields(string filePath, TemplateEditorField[] fields, string outputPath = null)
        {
            // Success means only that the engine returned a non-null array.
            var result = SaveTemplate(filePath, null, fields, null, outputPath);
            return result != null;
        }

        /// <summary>
        /// Remove single field from source file
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="field">field to remove</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public bool RemoveField(string filePath, TemplateEditorField field, string outputPath = null)
        {
            // Checked outside any try, so these ArgumentExceptions reach the caller unwrapped, as
            // in AddField.
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException(FileExceptionMessages.FileNotFoundMessage, filePath);

            if (field == null)
                throw new ArgumentException(ExceptionMessages.NullFieldMessage);

            return this.RemoveFields(filePath, new[] { field }, outputPath);
        }

        /// <summary>
        /// Remove array of fields from source file
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <param name="fields">array of TemplateEditorFields to remove</param>
        /// <param name="outputPath">output path</param>
        /// <returns></returns>
        public bool RemoveFields(string filePath, TemplateEditorField[] fields, string outputPath = null)
        {
            // Success means only that the engine returned a non-null array.
            var result = SaveTemplate(filePath, null, null, fields, outputPath);
            return result != null;
        }
    }
}
