internal sealed class TextHandler : TreeNodeBase, IFrameSource
{
    StringPair3 frame = null;
    string text = string.Empty;

    public TextHandler(Node10 owner) : base (owner)
    {}

    /// <summary>
    /// The frame is read from the same parse context after the base class reads the node identity.
    /// </summary>
    public override void ReadIdentity(ParseContext node)
    {
        base.ReadIdentity(node);
        this.frame = StringPair3.Create(node);
    }

    /// <summary>
    /// Character data can come in several chunks, so it is appended rather than assigned.
    /// </summary>
    internal override void OnCharacters(char[] ch, int start, int length, ParseContext current, IViewportInfo doc)
    {
        text += new string(ch, start, length);
    }

    /// <summary>
    /// Only one attribute name is handled. All other attributes are ignored.
    /// </summary>
    internal override void OnAttribute(IViewportInfo doc, string qualifiedName, string value)
    {
        if (StringDecoder2.GetString(1580666737).Equals(qualifiedName))
            HandleAttribute(doc, qualifiedName, value);
    }

    public StringPair3 GetFrame()
    {
        return this.frame;
    }

    public string GetText()
    {
        return this.text;
    }

    public override string GetNodeName()
    {
        return StringDecoder2.GetString(1580679239);
    }

    public override int GetPriority()
    {
        return 7;
    }
}
