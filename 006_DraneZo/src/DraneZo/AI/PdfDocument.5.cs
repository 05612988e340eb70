/*
 * Holds a Document for PDF input together with a name. The Name setter ignores null or empty
 * values and stores the value passed through TextCodec.GetFileName. While the field is still
 * empty, the getter derives a name from it and caches the result.
 */
namespace DraneZo.AI
{
    public class PdfDocument
    {
        private string _name;

        private Document _document;

        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _name = TextCodec.GetFileName(TextCodec.GetFullName(_name));
                }
                return _name;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _name = TextCodec.GetFileName(value);
                }
            }
        }

        public Document Document
        {
            get
            {
                return _document;
            }
            set
            {
                _document = value;
            }
        }
    }
}
