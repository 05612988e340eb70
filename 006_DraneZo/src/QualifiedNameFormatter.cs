internal sealed class QualifiedNameFormatter : global::CipherException
{
    /// <summary>
    /// For example, element "Cell" with "Page" gives "The 'Cell' element cannot have a 'Page' as a
    /// parent".
    /// </summary>
    private static string FormatMessage(global::GlyphInfo fieldName, string color)
    {
        return string.Format("The '{0}' element cannot have a '{1}' as a parent", fieldName.ToString(), color);
    }
}
