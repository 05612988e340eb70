/*
 * Handles a file-select form field by reusing text box export and import, changing only the field
 * kind stamped on exported data.
 */
using System.Xml.Serialization;
using DraneZo.Engine.Data;
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents FileSelectBox field.
    /// </summary>
    public sealed class FileSelectBoxField : TextBoxField
    {
        internal override FormFieldData ExportFieldData(out FieldSerializationResult xfdfPart, ExportFieldsOptions exportFieldOptions)
        {
            var fieldExpRes = base.ExportFieldData(out xfdfPart, exportFieldOptions);
            // Set after the base call so it replaces the type the text box export wrote.
            fieldExpRes.FieldType = FieldKind.FileSelect;
            return fieldExpRes;
        }

        internal override FieldSerializationResult ImportFieldData(FormFieldData fieldData, FieldImportOptions importFieldsOptions)
        {
            // Import needs no file-specific handling, so the text box logic is used as is.
            return base.ImportFieldData(fieldData, importFieldsOptions);
        }
    }
}
