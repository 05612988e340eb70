/// <summary>
/// Splits one layout into an array of parts.
/// </summary>
internal interface ILayoutSplitter
{
    ngy[] Split(opd layout);
}
