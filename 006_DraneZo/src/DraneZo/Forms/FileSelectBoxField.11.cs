/*
 * Exports and imports a file select field by reusing the text box field's logic, changing only the
 * exported field type.
 */
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a file select.
    /// </summary>
    public sealed class FileSelectBoxField : TextBoxField
    {
        internal override FieldExportData ExportField(out FieldSerializationResult serializationResult, ExportFieldsOptions options)
        {
            var data = base.ExportField(out serializationResult, options);

            // This runs after the base call because that call creates the data whose field type is
            // overwritten here.
            data.FieldType = FormFieldType.FileSelect;

            return data;
        }

        internal override FieldSerializationResult ImportField(FieldExportData data, FieldImportOptions options)
        {
            return base.ImportField(data, options);
        }
    }
}
