namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options for loading, opening WordProcessing document and getting all
    ///     the nessesary information from doc, docx, doc template, docx template
    /// </summary>
    public sealed class WordProcessingLoadOptions : ILoadOptions
    {
        private string password;

        /// <summary>
        ///     Initializes a new instance of the <see cref="WordProcessingLoadOptions" /> class.
        /// </summary>
        public WordProcessingLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the Password to use for opening a document.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get => this.password; set => this.password = value; }
    }
}
