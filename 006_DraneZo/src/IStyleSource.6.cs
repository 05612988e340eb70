/// <summary>
/// Reports a count and emptiness, yields a style, and merges rule arrays within a context.
/// </summary>
internal interface IStyleSource
{
    int GetCount();
    IStyle GetStyle();
    IStyleRule Merge(IStyleRule[] rules, IStyleContext2 context);
    bool IsEmpty();
}
