/// <summary>
/// Processor over a NodeContext3. OnProcess replaces the context's title with what the source
/// returns for a title attribute, given the current title. OnEnd then reads tokens from the source,
/// passing the owner's wom() value to each read. For each of four token names it runs a reader over
/// one of the context's collections: ids through SheetReader, names through asn, refs through
/// ShapeTextHandler and shared ids through SheetReader again. Unrecognised tokens are skipped.
/// AddLinkAttributes registers the same four names in the options table, each with one invoker
/// built from this node and a second string-table entry.
/// </summary>
internal sealed class ShapeDataNode : ProcessorBase
{
    private NodeContext3 ole;

    public ShapeDataNode(NodeContext3 ole, DisposableBase cntx)
        : base(ole.GetContext(), cntx)
    {
        this.ole = ole;
    }

    protected override void OnProcess()
    {
        this.ole.SetTitle(GetSource().dsr(StringTable.GetString2(-231423706), this.ole.GetTitle()));
    }

    protected override void OnEnd()
    {
        TokenReader token = new TokenReader();

        token.ooh(string.Empty);
        while (source.dsr(token, GetOwner().wom()))
        {
            if (token.ooh() == StringTable.GetString2(-231413604))
            {
                WriteMoveTo();
            }
            else if (token.ooh() == StringTable.GetString2(-231413905))
            {
                WriteArcTo();
            }
            else if (token.ooh() == StringTable.GetString2(-231413896))
            {
                WriteCurveTo();
            }
            else if (token.ooh() == StringTable.GetString2(-231413947))
            {
                WriteLineTo();
            }
        }

    }

    protected void AddLinkAttributes()
    {
        MethodInvoker[] ids = new MethodInvoker[1];
        ids[0] = new MethodInvoker(this, StringTable.GetString2(-231413934));
        GetOptions().Register(StringTable.GetString2(-231413604), ids);
        MethodInvoker[] names = new MethodInvoker[1];
        names[0] = new MethodInvoker(this, StringTable.GetString2(-231413959));
        GetOptions().Register(StringTable.GetString2(-231413905), names);
        MethodInvoker[] refs = new MethodInvoker[1];
        refs[0] = new MethodInvoker(this, StringTable.GetString2(-231414016));
        GetOptions().Register(StringTable.GetString2(-231413896), refs);
        MethodInvoker[] sharedIds = new MethodInvoker[1];
        sharedIds[0] = new MethodInvoker(this, StringTable.GetString2(-231413783));
        GetOptions().Register(StringTable.GetString2(-231413947), sharedIds);
    }

    public void WriteMoveTo()
    {
        new SheetReader(this.ole.GetIds(), GetSource()).Run();
    }

    public void WriteLineTo()
    {
        new SheetReader(this.ole.GetSharedIds(), GetSource()).Run();
    }

    public void WriteArcTo()
    {
        new asn(this.ole.GetNames(), GetSource()).Run();
    }

    public void WriteCurveTo()
    {
        new ShapeTextHandler(this.ole.GetRefs(), GetSource()).Run();
    }
}
