namespace DraneZo.Forms;

/// <summary>
/// Represents a file select box field in a PDF document.
/// </summary>
public sealed class FileSelectBoxField : TextBoxField
{
    /// <inheritdoc />
    internal override FieldSerializationResult __ne2fc023c41dadb0e8110ee7a(FieldExportData json, FieldImportContext options)
    {
        // Import adds nothing beyond the text box handling.
        var res = base.__ne2fc023c41dadb0e8110ee7a(json, options);
        return res;
    }

    /// <inheritdoc />
    internal override FieldExportData __n64b9e0f4997e52ac89daac42(out FieldSerializationResult res, ExportFieldsOptions options)
    {
        var json = base.__n64b9e0f4997e52ac89daac42(out res, options);
        // Assigned after the base export, so file-select replaces any kind the text box export
        // set.
        json.FieldType = FieldKind.FileSelect;
        return json;
    }
}
