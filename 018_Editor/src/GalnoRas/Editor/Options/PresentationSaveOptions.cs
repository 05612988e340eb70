using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Presentation save options.
    /// </summary>
    public sealed class PresentationSaveOptions : ISaveOptions
    {
        private string password;
        private int slideNumber;
        private bool insertAsNewSlide;
        private PresentationFormats outputFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationSaveOptions"/> class.
        /// </summary>
        /// <param name="outputFormat">The format of output document.</param>
        public PresentationSaveOptions(PresentationFormats outputFormat)
        {
            OutputFormat = outputFormat;
        }

        /// <summary>
        /// Gets or sets the Password to use for opening a document.
        /// </summary>
        /// <value>The Password to use for opening a document.</value>
        public string Password { get => this.password; set => this.password = value; }

        /// <summary>
        /// Gets or sets the slide number in the original document to be edited.
        /// </summary>
        /// <value>Zero(0) means all slides. Indexed from 1.</value>
        public int SlideNumber { get => this.slideNumber; set => this.slideNumber = value; }

        /// <summary>
        /// Gets or sets a value indicating whether need to insert the slide to original document as new.
        /// </summary>
        /// <value><c>true</c> if need to insert as new; otherwise, <c>false</c>.</value>
        public bool InsertAsNewSlide { get => this.insertAsNewSlide; set => this.insertAsNewSlide = value; }

        /// <summary>
        /// Gets or sets the format of output document.
        /// </summary>
        /// <value>The format of output document.</value>
        public PresentationFormats OutputFormat { get => this.outputFormat; set => this.outputFormat = value; }
    }
}
