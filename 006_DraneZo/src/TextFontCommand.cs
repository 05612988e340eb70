/// <summary>
/// Records up to four bound parameters, each taken by ApplyAttribute when its link matches the
/// same-named PclParameter, and writes them followed by byte 111, the code CommandName renders as
/// hex. In Accept a writing mode wins: its string minus the first character feeds a new
/// PlacementSettings applied to the context. Otherwise font name and character size are both
/// required; size is the scalar times the blend's opacity over the current row's value, so 12 × (2
/// / 4) gives 6, and NaN or anything above 32767 is dropped. A text run found by trimmed name gets
/// hit mode and scale; otherwise FontCache5 gets name and size.
/// </summary>
internal sealed class TextFontCommand : GraphicsObjectBase
{
    private NodeBinding2 fontName;
    private NodeBinding2 charSize;
    private NodeBinding2 symbolSet;
    private NodeBinding2 writingMode;

    public override void Accept(IGraphicsContext3 a)
    {
        if (this.writingMode != null)
        {
            string value = GraphicsObjectBase.GetStringValue(this.writingMode);
            PlacementSettings placementSettings = new PlacementSettings();
            placementSettings.__nffe9dc188f2578eaab895e81(value.Substring(1));
            placementSettings.Accept(a);
        }
        else
        {
            if (this.fontName == null)
                return;
            string name = GraphicsObjectBase.GetStringValue(this.fontName).Trim();
            if (this.charSize == null)
                return;
            float num = GraphicsObjectBase.GetScalar(this.charSize);
            float scale = ((Canvas4)a.GetBlend()).GetOpacity2() / ((ITableModel)a).CurrentRow().__nbb6ce525f41e37129582538a().cbiq();
            float size = num * scale;
            if (float.IsNaN(size) || size > short.MaxValue)
                return;
            TextRun2 textRun = ((ChunkAssembler)a.GetImage()).FindEntry(name);
            if (textRun != null)
            {
                a.GetFontState().SetHitMode(textRun, true);
                a.GetFontState().SetScaleEnabled(size, true);
            }
            else
                ((FontCache5)a.GetFontState()).SetFontFamilySize(name, size);
        }
    }

    public override string CommandName() => GraphicsObjectBase.ToHexString(111);

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter a)
    {
        GraphicsObjectBase.WriteAttribute(this.fontName, a);
        GraphicsObjectBase.WriteAttribute(this.charSize, a);
        GraphicsObjectBase.WriteAttribute(this.symbolSet, a);
        GraphicsObjectBase.WriteAttribute(this.writingMode, a);
        a.WriteByte(111);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
        if (a.GetLink() == PclParameter.FontName)
            this.fontName = a;
        if (a.GetLink() == PclParameter.CharSize)
            this.charSize = a;
        if (a.GetLink() == PclParameter.SymbolSet)
            this.symbolSet = a;
        if (a.GetLink() == PclParameter.WritingMode)
            this.writingMode = a;
    }

    public NodeBinding2 GetFontName()
    {
        return this.fontName;
    }

    public void SetFontName(NodeBinding2 a)
    {
        this.fontName = a;
    }

    public NodeBinding2 GetCharSize()
    {
        return this.charSize;
    }

    public void SetCharSize(NodeBinding2 a)
    {
        this.charSize = a;
    }

    public NodeBinding2 GetSymbolSet()
    {
        return this.symbolSet;
    }

    public void SetSymbolSet(NodeBinding2 a)
    {
        this.symbolSet = a;
    }

    public NodeBinding2 GetWritingMode()
    {
        return this.writingMode;
    }

    public void SetWritingMode(NodeBinding2 a)
    {
        this.writingMode = a;
    }
}
