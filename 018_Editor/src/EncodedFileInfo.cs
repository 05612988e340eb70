/// <summary>
/// Stores a password, an encoding and an optional flag on a NamedCssValue2 whose name is fixed to
/// wx:sheet-protection. GetFileName returns the password, GetEncoding the encoding and
/// GetDetectEncoding the flag. ToString renders a self-closing element that puts the password in
/// EditPassword. It adds edit-structure as YES or NO only when the flag has a value, and a null
/// flag leaves that attribute out.
/// </summary>
internal sealed class EncodedFileInfo : NamedCssValue2
{
    internal EncodedFileInfo(TextSpan span, HtmlNode2 node, bool hasValue, string password,
        System.Text.Encoding encoding, bool? editStructure)
        : base(span, node, "wx:sheet-protection", hasValue)
    {
        Password = password;
        Encoding = encoding;
        EditStructure = editStructure;
    }

    internal string GetFileName()
    {
        return Password;
    }

    internal System.Text.Encoding GetEncoding()
    {
        return Encoding;
    }

    internal bool? GetDetectEncoding()
    {
        return EditStructure;
    }

    public override string ToString()
    {
        string editStructurePropertyText = string.Empty;
        if (EditStructure != null)
        {
            editStructurePropertyText = string.Format(
                @" edit-structure=""{0}""",
                EditStructure.Value ? "YES" : "NO");
        }

        return string.Format(@"<wx:sheet-protection EditPassword=""{0}""{2} />", Password,
            Encoding.BodyName, editStructurePropertyText);
    }

    private readonly string Password;

    private readonly System.Text.Encoding Encoding;

    private readonly bool? EditStructure;
}
