/*
 * Text box field that exports through the base text-box serialization, then marks the result as
 * file-select; import defers entirely to the base.
 */
namespace DraneZo.Forms
{
    public sealed class FileSelectBoxField : TextBoxField
    {
        internal override FormField ExportFields(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            FormField field = base.ExportFields(out result, options);
            // Set after the base export so this kind replaces any type that export set.
            field.FieldType = FieldKind2.FileSelect;
            return field;
        }

        internal override FieldSerializationResult ImportField(FormField field, ImportContext context)
        {
            return base.ImportField(field, context);
        }
    }
}
