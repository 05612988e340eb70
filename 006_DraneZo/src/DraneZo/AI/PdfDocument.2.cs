/*
 * Pairs a Document with a sanitized name and fills in a default name the first time it is read.
 */
using DraneZo;

namespace DraneZo.AI
{
    public class PdfDocument
    {
        private string _name;
        private Document _doc;

        /// <summary>
        /// Gets name of document
        /// </summary>
        public string Name
        {
            get
            {
                // When unset, builds a default name, sanitizes it and caches it, so later reads
                // return the same value.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = NameHelper.Sanitize(NameHelper.CreateDefault(_name));
                }

                return _name;
            }
            set
            {
                // Null or empty input is ignored, keeping the previous name.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _name = NameHelper.Sanitize(value);
            }
        }

        /// <summary>
        /// Represents PDF document
        /// </summary>
        public Document Document
        {
            get => _doc;
            set => _doc = value;
        }
    }
}
