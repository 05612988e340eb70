using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Edit options for Presentation.
    /// </summary>
    public class PresentationEditOptions : IEditOptions
    {
        private int slideNumber;
        private bool showHiddenSlides;

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationEditOptions"/> class.
        /// </summary>
        public PresentationEditOptions()
        {
        }

        /// <summary>
        /// Gets or sets the slide number.
        /// </summary>
        /// <value>The slide number that will be transformed in the output.</value>
        public int SlideNumber { get => this.slideNumber; set => this.slideNumber = value; }

        /// <summary>
        /// Gets or sets a value indicating whether need to display hidden slide into the output.
        /// </summary>
        /// <value><c>true</c> if need to show hidden slides; otherwise, <c>false</c>.</value>
        public bool ShowHiddenSlides { get => this.showHiddenSlides; set => this.showHiddenSlides = value; }
    }
}
