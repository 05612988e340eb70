/// <summary>
/// Filter link that applies itself to a RequestInfo and returns the next IChainedFilter in its
/// chain.
/// </summary>
interface IChainedFilter
{
    [HiddenMember(true)]
    FilterResult Apply(RequestInfo request);

    IChainedFilter Next();
}
