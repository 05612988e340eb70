namespace Galnoras.Web.Assembly.Widgets.QuestionnaireBuilder
{
    using Galnoras.Common;

    /// <summary>
    /// Interface that contains all methods to produce questionnaire builder for web in c#. The purpose to this widget is to create smart 
    /// web fillable forms with fillable text fields, accept/reject buttons, revision marks etc. 
    /// </summary>
    public interface IQuestionnaireBuilderWidget
    {
        /// <summary>
        /// Gets or sets a json path that is used for conversion of source document to fillable form.
        /// </summary>
        IQuestionnaireBuilderWidget TemplateName(string filePath);
        
        /// <summary>
        /// Gets or sets a file name for resulted document that is added to json after conversion of document to fillable form.
        /// </summary>
        IQuestionnaireBuilderWidget OutputName(string name);

        /// <summary>
        /// Gets or sets path to output xml document that is used for fillable form gathering.
        /// </summary>
        IQuestionnaireBuilderWidget OutputXml(string filePath);
        
        /// <summary>
        /// Gets or sets host url that will be used for Save functionality.
        /// </summary>
        IQuestionnaireBuilderWidget HostUrl(string url);
        
        /// <summary>
        /// Gets setter function that sets quality of output stream generated for underlying document. 
        /// In case the document cannot be converted completly and be rendered then this quality will be used as 
        /// a quality of output image format that will be used to draw a document.
        /// </summary>
        IQuestionnaireBuilderWidget Quality(byte quality);
        
        /// <summary>
        /// Event that is triggered when current questionnaire has been saved.
        /// </summary>
        /// <param name="selector">selector that will be used to get event sender.</param>
        IQuestionnaireBuilderWidget SaveButton(string selector);
    }
}
