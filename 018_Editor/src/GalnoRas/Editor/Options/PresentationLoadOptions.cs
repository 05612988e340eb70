using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Load options for Presentation.
    /// </summary>
    public class PresentationLoadOptions : ILoadOptions
    {
        private string password;

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationLoadOptions"/> class.
        /// </summary>
        public PresentationLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the Password to use for opening a document.
        /// </summary>
        /// <value>The Password to use for opening a document.</value>
        public string Password { get => this.password; set => this.password = value; }
    }
}
