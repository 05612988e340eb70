/// <summary>
/// Tests RenderFlags against its own filter, which GetFilter also returns.
/// </summary>
internal interface IFilterable {
    bool Matches(RenderFlags flags);
    RenderFlags GetFilter();
}
