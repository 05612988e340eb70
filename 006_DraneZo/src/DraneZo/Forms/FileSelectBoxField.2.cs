using DraneZo.Facades;

namespace DraneZo.Forms
{
    public sealed class FileSelectBoxField : TextBoxField
    {
        /// <summary>
        /// FileSelectBoxField-specific export: exports as a text box field
        /// and marks the exported field as a file select field.
        /// </summary>
        internal override ExportedField ExportField(out FieldSerializationResult result, ExportFieldsOptions option)
        {
            var field = base.ExportField(out result, option);
            // Assigned after the base export so the field keeps all its text-box data, but the
            // exported kind marks it as a file picker.
            field.FieldType = FieldKind.FileSelect;
            return field;
        }

        /// <summary>
        /// FileSelectBoxField-specific import: imports the value as a text box field does.
        /// </summary>
        internal override FieldSerializationResult ImportField(ExportedField field, FieldValueMap values)
        {
            return base.ImportField(field, values);
        }
    }
}
