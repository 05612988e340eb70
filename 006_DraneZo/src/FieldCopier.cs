/// <summary>
/// For each configured key that fgrg reports on the source, reads the value with fgra and sets it
/// as a target property with a null third argument. Keys that are absent or have a null or empty
/// value are skipped.
/// </summary>
internal sealed class FieldCopier : ILinkVisitor
{
    private readonly string[] keys;

    public FieldCopier(params string[] keys)
    {
        this.keys = keys;
    }

    public void Visit(Element6 p_pdfMetaDoc, CssStyleDeclaration p_target)
    {
        string[] array = keys;
        foreach (string text in array)
        {
            if (p_pdfMetaDoc.fgrg(text))
            {
                string text2 = p_pdfMetaDoc.fgra(text);
                if (!string.IsNullOrEmpty(text2))
                {
                    p_target.SetProperty(text, text2, null);
                }
            }
        }
    }
}
