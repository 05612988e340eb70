/// <summary>
/// Describes an annotation-like object whose handle, appearance, hidden flag and action can each be
/// read and replaced. It also gives read access to a border and can be cloned.
/// </summary>
internal interface IAnnotationSource : IColorProfile
{
    huc GetHandle();
    void SetHandle(huc handle);
    cgq GetBorder();
    zpb GetAppearance();
    void SetAppearance(zpb appearance);
    bool IsHidden();
    void SetHidden(bool hidden);
    wsa GetAction();
    void SetAction(wsa action);
    IAnnotationSource Clone();
}
