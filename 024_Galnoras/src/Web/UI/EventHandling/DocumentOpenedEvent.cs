namespace Galnoras.Web.UI.EventHandling
{

    /// <summary>
    /// Provides data for the document opened event.
    /// </summary>
    public class DocumentOpenedEvent : IDocumentProcessingEvent, IEvent
    {
        #region Private Fields

        /// <summary>
        /// Holds only the document path. The constructor and setter store it as given, without
        /// checks for null or empty.
        /// </summary>
        private string _documentPath;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentOpenedEvent" /> class.
        /// </summary>
        /// <param name="documentPath">The document path.</param>
        public DocumentOpenedEvent(string documentPath)
        {
            DocumentPath = documentPath;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the path to the file to be opened.
        /// </summary>
        /// <value>
        /// The path to file to be opened.
        /// </value>
        public string DocumentPath
        {
            get
            {
                return _documentPath;
            }
            set
            {
                _documentPath = value;
            }
        }

        #endregion
    }
}
