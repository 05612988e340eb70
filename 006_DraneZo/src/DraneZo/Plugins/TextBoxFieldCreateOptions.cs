/*
 * Holds optional text-box settings for creating a new field; null means a value was not given. The
 * properties mirror those of PdfFormTextBoxFieldSetOptions, but this class has no ApplyTo of its
 * own.
 */
namespace DraneZo.Plugins
{
    public class TextBoxFieldCreateOptions : FieldCreateOptions
    {
        private bool? multiline;


        private bool? spellCheck;


        private bool? forceCombs;


        /// <summary>
        /// Not range-checked here; zero or negative values are stored as given.
        /// </summary>
        private int? maxLen;


        public bool? Multiline
        {
            get
            {
                return multiline;
            }
            set
            {
                multiline = value;
            }
        }


        public bool? SpellCheck
        {
            get
            {
                return spellCheck;
            }
            set
            {
                spellCheck = value;
            }
        }


        public bool? ForceCombs
        {
            get
            {
                return forceCombs;
            }
            set
            {
                forceCombs = value;
            }
        }


        public int? MaxLen
        {
            get
            {
                return maxLen;
            }
            set
            {
                maxLen = value;
            }
        }
    }
}
