/*
 * Acts as a text box field that reuses the text box export and import unchanged, except that
 * exported data is tagged with the file-select field type.
 */
namespace DraneZo.Forms
{
    public  sealed   class  FileSelectBoxField: TextBoxField
    {
        internal override FieldExportData ExportField(out FieldSerializationResult indirectProperties, ExportFieldsOptions options)
        {
            FieldExportData result= base.ExportField(out indirectProperties,options);
            // Replaces the field type the base export set; the rest of the exported data stays as
            // the text box produced it.
            result.FieldType=DraneZo.Forms.FieldType.FileSelect;
            return result;
        }
        internal override FieldSerializationResult ImportField(FieldExportData indirectProperties, ImportFieldsOptions source)
        {
            return    base.ImportField( indirectProperties,  source);
        }
    }
}
