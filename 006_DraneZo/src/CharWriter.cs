internal sealed class CharWriter
{
    private readonly IDocumentStyle documentStyle;
    internal CharWriter(IDocumentStyle documentStyle)
    {
        this.documentStyle = documentStyle;
    }
    /// <summary>
    /// The session receives the character first and the code second, the reverse of this method's
    /// parameter order.
    /// </summary>
    public void WriteChar(ushort code, char character)
    {
        documentStyle.Session().NotifyEntries(character, code);
    }
}
