/// <summary>
/// Accessors for the canvas, member kind, paint, active flag, clip locator and font.
/// </summary>
interface IRenderContext3
{
    ICanvasTarget GetCanvas();
    MemberKind GetMemberKind();
    IPaintInfo GetPaint();
    bool IsActive();
    Locator GetClip();
    IFontInfo GetFont();
}
