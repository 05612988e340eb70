namespace Galnoras.Web.Assembly.Widgets.TemplateEditor
{
    /// <summary>
    /// Interface that contains all methods to produce template editor for web in c#. The purpose to this widget is to edit xml that consists of fields, 
    /// that has been generated using questionnaire builder.
    /// </summary>
    public interface ITemplateEditorWidget
    {
        /// <summary>
        /// Gets or sets a path to document that will be used for edit operation.
        /// </summary>
        ITemplateEditorWidget InputPath(string filePath);
        
        /// <summary>
        /// Gets or sets a path to document that will be generated after edit operation.
        /// </summary>
        ITemplateEditorWidget OutputPath(string filePath);

        /// <summary>
        /// Event that is triggered when widget has applied fields, that changes source xml and generate new one.
        /// </summary>
        /// <param name="selector">selector that will be used to get event sender.</param>
        ITemplateEditorWidget SaveButton(string selector);
    }
}
