/// <summary>
/// Applies either an sze rule or an ICssFontFaceRule.
/// </summary>
internal interface IFilterApplier
{
    void Apply(sze rule);
    void Apply(ICssFontFaceRule rule);
}
