/// <summary>
/// Declares the conversion to internal <see cref="GalnoRas.Metadata.Formats.Document.PdfFormField"/> structure.
/// </summary>
internal sealed class PdfFormFieldMapper
{
    /// <summary>
    /// Converts a form field to its internal description.
    /// </summary>
    public GalnoRas.Metadata.Formats.Document.PdfFormField MapFormField(DraneZo.Forms.Field field)
    {
        var result = new GalnoRas.Metadata.Formats.Document.PdfFormField();
        // The full name is taken, and the value is copied as the field reports it.
        result.SetName(field.FullName);
        result.SetValue(field.Value);
        return result;
    }
}
