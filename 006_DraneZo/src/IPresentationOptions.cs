/// <summary>
/// Declares seven presentation settings, each read through a Get method and written through a
/// matching Set method taking one argument.
/// </summary>
internal interface IPresentationOptions
{
    Alignment GetMode();
    void SetMode(Alignment p0);
    BorderStyle2 GetFormat();
    void SetFormat(BorderStyle2 p0);
    bool GetEnabled();
    void SetEnabled(bool p0);
    IEmitter GetScale();
    void SetScale(IEmitter p0);
    bool GetReverse();
    void SetReverse(bool p0);
    HttpSession GetLayout();
    void SetLayout(HttpSession p0);
    string GetLabel();
    void SetLabel(string p0);
}
