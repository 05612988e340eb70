/// <summary>
/// Pair of getters, GetStyle and GetLayout, with no other members.
/// </summary>
internal interface IProviderPair
{
    qyp GetStyle();
    evh GetLayout();
}
