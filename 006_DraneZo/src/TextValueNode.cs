internal sealed partial class TextValueNode : IResolver5, ILocalizedText {
    private string storedText;
    /// <summary>
    /// storedText is assigned directly here, so unlike with SetStoredText a null text is kept as
    /// null.
    /// </summary>
    public TextValueNode(IResolver5 owner, string text) {
        aber.gxnk(this, StringTable2.GetString2(-1500404868), 0);
        bzhg(owner);
        storedText = text;
    }
    public string GetStoredText() {
        return storedText;
    }
    /// <summary>
    /// A null argument leaves the current text in place, so in LoadXmlNode a null from reader.dfrq
    /// keeps the earlier text.
    /// </summary>
    public void SetStoredText(string text) {
        storedText = text ?? storedText;
    }
    public override object Clone() {
        TextValueNode obj = (TextValueNode)base.Clone();
        obj.SetStoredText(GetStoredText());
        return obj;
    }
    internal override void LoadXmlNode(XmlReaderContext reader, System.Xml.XmlNode node) {
        SetStoredText(reader.dfrq(node));
        base.LoadXmlNode(reader, node);
    }
    internal override IResolver5 CreateInstance() {
        return new TextValueNode();
    }
    internal override string GetTypeName() {
        return StringTable2.GetString2(-1499704790);
    }
    /// <summary>
    /// The culture is never consulted; every culture gets the stored text.
    /// </summary>
    public string GetLocalizedText(System.Globalization.CultureInfo culture) {
        return storedText;
    }
    /// <summary>
    /// string.Equals(string) compares ordinally and is case-sensitive. A null stored text or a null
    /// argument gives false.
    /// </summary>
    public bool MatchesStoredText(string text) {
        if (storedText == null) {
            return false;
        }
        return storedText.Equals(text);
    }
}
