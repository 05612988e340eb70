/// <summary>
/// Gathers every ICssFontFaceRule passed to Handle into the list created at construction, which
/// GetItems returns; BinaryOperation directives are accepted and dropped.
/// </summary>
sealed class CssValueCollector : IDirectiveHandler
{
    private System.Collections.Generic.List<ICssFontFaceRule> items;

    internal CssValueCollector() => SetItems(new System.Collections.Generic.List<ICssFontFaceRule>());

    internal System.Collections.Generic.List<ICssFontFaceRule> GetItems() => items;

    private void SetItems(System.Collections.Generic.List<ICssFontFaceRule> arg) => items = arg;

    public void Handle(BinaryOperation arg)
    {
    }

    public void Handle(ICssFontFaceRule arg) => GetItems().Add(arg);
}
