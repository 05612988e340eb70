/*
 * Exports a text box field through the base export but tags it as a file field, while loading goes
 * unchanged through the base.
 */
using DraneZo.CrossSerializer;

namespace DraneZo.Forms
{
    public sealed class FileSelectBoxField : TextBoxField
    {
        internal override CrossSerializer.Field ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            var crossField = base.ExportField(out result, options);
            // Runs after the base call so File overrides the type the base set.
            crossField.FieldType = CrossSerializer.FieldType.File;
            return crossField;
        }

        internal override FieldSerializationResult LoadCrossField(CrossSerializer.Field field, ReadAnotherDocumentInfo additionalInfo)
        {
            var result = base.LoadCrossField(field, additionalInfo);
            return result;
        }
    }
}
