namespace DraneZo.AI
{
    /// <summary>
    /// Document in a thread.
    /// </summary>
    public class TextDocument
    {
        private string name;

        private string content;

        /// <summary>
        /// Gets or sets the name of document.
        /// </summary>
        public string Name
        {
            get
            {
                // A null or empty name is replaced and stored, so later reads skip this branch
                // unless the result is itself empty.
                if (string.IsNullOrEmpty(name))
                {
                    name = aalk.grel(aalk.grej(name));
                }

                return name;
            }
            set
            {
                // Null or empty input is ignored, so a name that has been set cannot be cleared.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                name = aalk.grel(value);
            }
        }

        /// <summary>
        /// Gets or sets the document's text content.
        /// </summary>
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
    }
}
