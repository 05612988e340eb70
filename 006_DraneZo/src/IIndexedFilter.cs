/// <summary>
/// Extends IIndexedMatcher with acceptance of a whole input and acceptance from a ref position up
/// to a limit.
/// </summary>
internal interface IIndexedFilter : IIndexedMatcher
{
    bool Accepts(oeg input);
    bool AcceptsAt(oeg input, ref int position, int limit);
}
