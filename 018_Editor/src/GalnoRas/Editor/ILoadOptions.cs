namespace GalnoRas.Editor
{
    namespace Options
    {
        /// <summary>
        /// Represents interface for define different options settings for load document
        /// </summary>
        public interface ILoadOptions
        {
            /// <summary>
            /// Gets or sets the password to open the document.
            /// </summary>
            string Password { get; set; }
        }
    }
}
