/*
 * Pairs one piece of recognized text with its bounding rectangle, both set once in the constructor
 * and exposed through getters only.
 */
namespace GalnoRas.Conversion.Integration.Ocr
{
    public class TextFragment
    {
        private readonly System.Drawing.Rectangle rectangle;
        private readonly string text;
        
        public TextFragment(string text, System.Drawing.Rectangle rectangle)
        {
            this.text = text;
            this.rectangle = rectangle;
        }

        /// <summary>
        /// Rectangle is a struct, so this getter returns a copy of the stored bounds.
        /// </summary>
        public System.Drawing.Rectangle Rectangle
        {
            get
            {
                return this.rectangle;
            }
            
        }

        public string Text
        {
            get
            {
                return this.text;
            }
        }
    }
}
