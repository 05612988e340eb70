namespace DraneZo.Forms
{
    /// <summary>
    ///File Select Box field. When activated by the user, Acrobat displays a dialog box
    ///for selecting a file. The selected file's pathname is posted as the
    ///field's value. Setting the value programmatically also sets the control's
    ///file-name/path text to the new value pathname.
    /// </summary>
    public sealed class FileSelectBoxField : TextBoxField
    {
        /// <summary>
        /// Serialize field into a serialized form field object
        /// </summary>
        /// <param name="customResult">Serialization result for additional procedures with resulted object
        /// before adding to serialization result</param>
        /// <param name="options">Export options</param>
        internal override FormField SerializeFieldToJsonObject(out FieldSerializationResult customResult, ExportFieldsOptions options)
        {
            var result = base.SerializeFieldToJsonObject(out customResult, options);
            // Set after the base call so the exported kind is the file-select one rather than
            // whatever the text box serialization assigned; moving it before would let the base
            // result stand.
            result.FieldType = FieldKind.FileSelect;
            return result;
        }

        /// <summary>
        /// Deserialize field from a serialized form field object
        /// </summary>
        /// <param name="field">Serialized field's object</param>
        /// <param name="context">Serialization context</param>
        /// <returns>Deserialization result for additional information with procedures for created form's field</returns>
        internal override FieldSerializationResult DeserializeField(FormField field, SerializationContext context)
        {
            // Import needs nothing beyond text box handling, because the selected path is kept as
            // the field's text value.
            return base.DeserializeField(field, context);
        }
    }
}
