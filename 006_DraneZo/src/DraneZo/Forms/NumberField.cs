using DraneZo.Annotations;
using DraneZo.Operators;
using System.Text;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents Number Field (Part of PDF Acroforms).
    /// </summary>
    public class NumberField : TextBoxField
    {
        /// <summary>
        /// The initial value is read before any constructor body runs, so UpdateValidationScript
        /// always sees a string here.
        /// </summary>
        string allowedChars = MessageLookup.GetString(1581028527);

        /// <summary>
        /// Constructor for AcroField field
        /// </summary>
        public NumberField() : base()
        {
            UpdateValidationScript();
        }

        /// <summary>
        /// Constructor for AcroField field
        /// </summary>
        /// <param name="page">Page where AcroField form field is</param>
        /// <param name="rect">Rectangle of created AcroField form field </param>
        public NumberField(Page page, Rectangle rect) : base(page, rect)
        {
            UpdateValidationScript();
        }

        /// <summary>
        /// Constructor for AcroField form field
        /// </summary>
        /// <param name="doc">Document where AcroField form field is</param>
        /// <param name="rect">Rectangle of created AcroField form field</param>
        public NumberField(Document doc, Rectangle rect) : base(doc, rect)
        {
            UpdateValidationScript();
        }

        /// <summary>
        /// Gets or sets available chars for text. Other chars are not available.
        /// </summary>
        public string AllowedChars
        {
            get { return allowedChars; }
            // Every assignment regenerates the keystroke validation script. A null value would
            // make UpdateValidationScript throw when it reads Length.
            set
            {
                allowedChars = value;
                UpdateValidationScript();
            }
        }

        /// <summary>
        /// Sets Actions of FormField to validate input for AllowedChars.
        /// </summary>
        private void UpdateValidationScript()
        {
            string match = MessageLookup.GetString(1581028542);
            for (var i = 0; i < allowedChars.Length; i++)
            {
                match += MessageLookup.GetString(1581028531) + allowedChars[i];
                if (i != allowedChars.Length - 1)
                    match += MessageLookup.GetString(1580464272);
            }
            match += MessageLookup.GetString(1581029208);
            
            // Replaces any earlier keystroke action, so only the latest character set is enforced.
            Actions.OnModifyCharacter = new DraneZo.Annotations.JavascriptAction(match);
        }

        internal override FieldExportData ExportToSerializable(out FieldSerializationResult a, ExportFieldsOptions b)
        {
            var json = base.ExportToSerializable(out a, b);
            json.FieldType = FieldType.Number;
            if (AllowedChars != null)
                json.AllowedChars = AllowedChars;
            return json;
        }

        internal override FieldSerializationResult ImportFromSerializable(FieldExportData a, ImportFieldsOptions b)
        {
            var result = base.ImportFromSerializable(a, b);
            if (a.AllowedChars != null)
            {
                // Assigning through the property rather than the field keeps the validation script
                // in sync with the imported characters.
                this.AllowedChars = a.AllowedChars;
            }
            return result;
        }
    }
}
