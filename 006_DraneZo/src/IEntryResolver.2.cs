/// <summary>
/// Draw target that resolves an IValueConverter5 entry against an IPageTree into a Block. It also
/// holds an entry list that callers can read or replace.
/// </summary>
internal interface IEntryResolver : IDrawTarget
{
    Block Resolve(IPageTree tree, IValueConverter5 entry);
    IEntryResolver Clone();
    System.Collections.Generic.List<IValueConverter5> GetEntries();
    void SetEntries(System.Collections.Generic.List<IValueConverter5> entries);
}
