/// <summary>
/// Reports registered when the set has any entries, aliases or extras.
/// </summary>
internal sealed class ContentChecker : FilterHandler {
    public override bool IsRegistered(NamedItemSet a) => a.GetEntries().Count != 0 || a.GetAliases().Count != 0 || a.GetExtras().Count != 0;
}
