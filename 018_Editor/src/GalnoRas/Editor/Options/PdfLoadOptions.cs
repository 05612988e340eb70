using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options for loading, opening PdfDocument and getting all
    ///     the nessesary information from pdf document
    /// </summary>
    public sealed class PdfLoadOptions : ILoadOptions
    {
        private string password;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PdfLoadOptions" />
        ///     class.
        /// </summary>
        public PdfLoadOptions()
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
