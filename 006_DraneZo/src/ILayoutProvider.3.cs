/// <summary>
/// Lists layouts by count and index, and sets one by name, type, value and options.
/// </summary>
internal interface ILayoutProvider : IPropertyAccessor
{
    int GetLayoutCount();

    void SetLayout(string name, string type, string value, ykr options);

    kvo GetLayout(int index);

    tty<object> GetLayoutList(bool includeAll);
}
