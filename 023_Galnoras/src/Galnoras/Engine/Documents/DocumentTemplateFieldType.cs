namespace Galnoras.Engine.Documents
{
    public enum DocumentTemplateFieldType
    {
        /// <summary>
        /// The textbox form field.
        /// </summary>
        Text = 0,

        Image,

        Checkbox,

        Combobox,

        Listbox,

        RadioButton,

        Signature,

        /// <summary>
        /// Other is 7, so inserting a member above it shifts its value.
        /// </summary>
        Other
    }
}
