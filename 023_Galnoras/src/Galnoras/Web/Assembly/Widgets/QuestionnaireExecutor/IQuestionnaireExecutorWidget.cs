namespace Galnoras.Web.Assembly.Widgets.QuestionnaireExecutor
{
    /// <summary>
    /// Interface that contains all methods to produce questionnaire executor for web in c#. The purpose to this widget is to generate a document with data 
    /// from filled questionnaire/assembly.
    /// </summary>
    public interface IQuestionnaireExecutorWidget
    {
        /// <summary>
        /// Each setter returns the widget, so calls chain, e.g.
        /// QuestionnaireId(1).TemplatePath(path).OutputPath(outputPath).
        /// </summary>
        IQuestionnaireExecutorWidget QuestionnaireId(long id);
        
        IQuestionnaireExecutorWidget AssemblyXmlFilePath(string filePath);
        
        IQuestionnaireExecutorWidget TemplatePath(string filePath);
        
        IQuestionnaireExecutorWidget OutputPath(string outputPath);

        /// <param name="selector">selector that will be used to get event sender.</param>
        IQuestionnaireExecutorWidget SaveButton(string selector);
    }
}
