/// <summary>
/// Glyph data contract covering code, member-kind flags, box, visibility, advance and kerning.
/// </summary>
internal interface IGlyphInfo
{
    atz GetCode();
    MemberKinds GetFlags();
    gfw GetBox();
    bool IsVisible();
    tvi GetAdvance();
    xxg GetKerning();
}
