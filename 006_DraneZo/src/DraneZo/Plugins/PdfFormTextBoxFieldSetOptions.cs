/*
 * Holds optional text-box settings and applies them to an existing form field on top of the base
 * rectangle handling. Each value is nullable, and null means the field keeps what it has. ApplyTo
 * first runs the base step, then writes only the given values when the field is a TextBoxField. It
 * finishes by calling the field's ApplyChanges for any field type. A field of another type gets
 * only Rect.
 */
using DraneZo.Forms;

namespace DraneZo.Plugins
{
    public class PdfFormTextBoxFieldSetOptions : PdfFormFieldSetOptions
    {
        private bool? multiline;


        private bool? spellCheck;


        private bool? forceCombs;


        /// <summary>
        /// No range check is made here; any int given is passed to the field as it is.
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


        /// <summary>
        /// The order matters: base settings go in first, then the text-box flags. For example, with
        /// only Multiline = true and MaxLen = 10 set, SpellCheck and ForceCombs keep their current
        /// values.
        /// </summary>
        internal override void ApplyTo(DraneZo.Forms.Field field)
        {
            base.ApplyTo(field);


            TextBoxField textBoxField = field as TextBoxField;
            if (textBoxField != null)
            {
                if (Multiline.HasValue)
                {
                    textBoxField.Multiline = Multiline.Value;
                }


                if (SpellCheck.HasValue)
                {
                    textBoxField.SpellCheck = SpellCheck.Value;
                }


                if (ForceCombs.HasValue)
                {
                    textBoxField.ForceCombs = ForceCombs.Value;
                }


                if (MaxLen.HasValue)
                {
                    textBoxField.MaxLen = MaxLen.Value;
                }
            }


            // This is reached even when the cast failed, so non-text-box fields are still
            // committed after the base changes.
            field.ApplyChanges(field);
        }
    }
}
