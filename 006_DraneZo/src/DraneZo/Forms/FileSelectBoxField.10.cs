/*
 * Exports and imports a file-select field exactly as a text box field, except that the exported
 * data is marked as a file field.
 */
namespace DraneZo.Forms
{
    public sealed class FileSelectBoxField : TextBoxField
    {
        internal override FieldExportData ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            FieldExportData data = base.ExportField(out result, options);
            // Overwrites whatever field type the base export assigned.
            data.FieldType = FieldKind.File;
            return data;
        }

        internal override FieldSerializationResult ImportField(FieldExportData data, ImportFieldsOptions options)
        {
            return base.ImportField(data, options);
        }
    }

}
