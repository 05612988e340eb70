/// <summary>
/// Disposable form field node with getter and setter pairs for opacity, border style, read-only
/// state, name, option list, action and appearance metrics. WithName and WithOptions return an
/// IFormField2, and the implementation decides whether that is the same field or a new one.
/// WithOptions takes a concrete List, while SetOptions accepts any IList.
/// </summary>
internal interface IFormField2 : INode2, System.IDisposable
{
    float GetOpacity3();
    void SetOpacity(float value);
    FieldStyles.BorderKind GetBorderStyle();
    void SetBorderStyle(FieldStyles.BorderKind p0);
    bool IsReadOnly();
    void SetReadOnly(bool p0);
    string GetName();
    void SetName(string value);
    System.Collections.Generic.IList<FieldOption> GetOptions();
    void SetOptions(System.Collections.Generic.IList<FieldOption> p0);
    FieldAction GetAction();
    void SetAction(FieldAction p0);
    ITextMetrics GetAppearance();
    void SetAppearance(ITextMetrics value);
    IFormField2 WithName(string p0);
    IFormField2 WithOptions(System.Collections.Generic.List<FieldOption> p0);
}
