using System.Collections.Generic;

namespace GalnoRas.Foundation.Public.Config
{
    public abstract class FoundationConfig
    {
        /// <summary>
        /// FontDirectories starts empty rather than null, so derived configs and callers can add
        /// directories directly.
        /// </summary>
        protected FoundationConfig()
        {
            FontDirectories = new List<string>();
        }

        /// <summary>
        /// Gets or sets the font directories.
        /// </summary>
        /// <value>
        /// The font directories.
        /// </value>
        public List<string> FontDirectories { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the default font.
        /// </summary>
        /// <value>
        /// The name of the default font.
        /// </value>
        public string DefaultFontName { get; set; }
    }
}
