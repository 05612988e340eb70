/// <summary>
/// Wraps an ITextLayout2 held in inner and uses it as the parser's reader, grammar-name source and
/// element source. SetInner clears inner before ResetState runs, so the reset does not call Skip(0)
/// on the outgoing layout; the new layout is stored afterwards. The error-building override makes a
/// SourceLocation for the failed token kind and copies position data from the cursor's element at
/// offset 1, or at -1 when that element's index is CodecKinds.fnst. GetGrammarName and CreateReader
/// dereference inner, so a layout must be set before parsing.
/// </summary>
internal class ProxyNode : ParserBase
{
    protected internal ITextLayout2 inner;

    public override void ResetState()
    {
      base.ResetState();
      if (this.inner == null)
        return;
      this.inner.Skip(0);
    }

    protected override object CreateValue(
    IBufferCursor cursor)
    {
      return (object) ((ITextLayout2) cursor).__nc63089caef389b7f70d3717c(1);
    }

    protected override object __n03d5910887decbe05a0a603b(
    IBufferCursor cursor,
    ParseException error,
    int tokenKind,
    TokenKind5 expected)
    {
      string label = (string) null;
      if (tokenKind == CodecKinds.fnst)
        label = StringTable5.Lookup(-844754475);
      else
        label = StringTable5.Lookup(-844754463) + this.__n8fc8f1f139777ddac768a45b()[tokenKind] + StringTable5.Lookup(-844753855);
      SourceLocation target = new SourceLocation(tokenKind, label);
      ILayoutSettings settings = ((ITextLayout2) cursor).__nc63089caef389b7f70d3717c(1);
      if (settings.GetIndex() == CodecKinds.fnst)
        settings = ((ITextLayout2) cursor).__nc63089caef389b7f70d3717c(-1);
      target.Flags = settings.__n6666978e3dd3853be27acabf();
      target.SetSize(settings.GetSize());
      target.SetVariant(0);
      return (object) target;
    }

    public virtual ITextLayout2 GetInner() => this.inner;

    public virtual void SetInner(
    ITextLayout2 layout)
    {
      this.inner = (ITextLayout2) null;
      this.ResetState();
      this.inner = layout;
    }

    public override string GetGrammarName() => this.inner.GetName();

    public override IBufferCursor CreateReader() => (IBufferCursor) this.inner;

    public virtual void __ne919594354291403afad698f(
    string name,
    int index)
    {
      base.__ne919594354291403afad698f(name, index, this.inner.__nc63089caef389b7f70d3717c(1));
    }

    public virtual void InsertAt(
    string name,
    int index)
    {
      base.OnNodeClosed(name, index, this.inner.__nc63089caef389b7f70d3717c(1));
    }
}
