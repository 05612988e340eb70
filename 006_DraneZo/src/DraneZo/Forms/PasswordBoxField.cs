/*
 * Text box field whose export marks the field as Password and clears its value unless the options
 * ask for it. Import is delegated unchanged to TextBoxField.
 */
namespace DraneZo.Forms
{
    public sealed class PasswordBoxField : TextBoxField
    {
        internal override FieldExportData ExportField(out FieldSerializationResult p, ExportFieldsOptions options)
        {
            FieldExportData s = base.ExportField(out p, options);
            s.FieldType = FieldType.Password;
            if (!options.ExportPasswordValue)
            {
                // Only the value is cleared; the Password type is still exported.
                s.Value = null;
            }

            return s;
        }

        internal override FieldSerializationResult ImportField(FieldExportData field, ImportFieldsOptions context)
        {
            return base.ImportField(field, context);
        }
    }
}
