/// <summary>
/// Internal factory method that builds an IHtmlHost from a compression factory, settings and a
/// date.
/// </summary>
internal abstract class LayoutBase
{
    internal abstract IHtmlHost Create(ICompressionFactory factory, jhk settings, DateInput date);
}
