/// <summary>
/// Returns the field's Value as is; a null field throws NullReferenceException.
/// </summary>
internal static class FormFieldValueReader
{
    internal static string GetFieldValue(DraneZo.Forms.Field field)
    {
        return field.Value;
    }
}
