/*
 * Pairs a Document with a name that is always stripped of unsupported characters. Setting a null
 * or empty name is ignored, and reading an unset name generates a random identifier on demand.
 */
namespace DraneZo.AI
{
    public class PdfDocument
    {
        private string name;
        private Document document;

        public string Name { get
            {
                if (string.IsNullOrEmpty(name))
                {
                    // The generated name is stored in the field, so later reads return the same
                    // identifier instead of a new one.
                    name = StringHelper.RemoveUnsupportedCharacters(StringHelper.GenerateRandomIdentifier(name));
                }
                return name;
            } set
            {
                if (string.IsNullOrEmpty(value)) { return; }
                name = StringHelper.RemoveUnsupportedCharacters(value);
            } }

        public Document Document { get
            {
                return document;
            } set
            {
                document = value;
            }
        }
    }
}
