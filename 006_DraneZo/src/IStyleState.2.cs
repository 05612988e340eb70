/// <summary>
/// Mutable style state of an item: security and border settings, visibility, fill serializer, lock
/// flag, evaluation context and caption, each with a getter and a setter.
/// </summary>
internal interface IStyleState
{
    SecuritySettings GetSecurity();

    void SetSecurity(SecuritySettings security);

    BorderSettings GetBorder();

    void SetBorder(BorderSettings border);

    bool GetIsVisible();

    void SetVisible(bool visible);

    IContentSerializer GetFill();

    void SetFill(IContentSerializer fill);

    bool IsLocked();

    void SetLocked(bool locked);

    EvalContext GetContext();

    void SetContext(EvalContext context);

    string GetCaption();

    void SetCaption(string caption);
}
