/// <summary>
/// Specializes the merger base for two CFF fonts, limiting the supported font types to CFF and
/// creating a FontMerger2 over the primary and secondary fonts.
/// </summary>
internal sealed class CffFontLoader : FontMergerBase<Aspose.Font.Cff.CffFont>
{
    public CffFontLoader(Aspose.Font.Cff.CffFont first, Aspose.Font.Cff.CffFont second) : base(first, second) { fontTypes = new Aspose.Font.FontType[] { Aspose.Font.FontType.CFF }; }
    protected override FontMerger3<Aspose.Font.Cff.CffFont> CreateMerger() { return new FontMerger2(primary, secondary); }
}
