/// <summary>
/// Accepts or rejects a pair whose type must implement IUrlPair.
/// </summary>
internal interface IUrlFilter<T> where T : IUrlPair
{
    bool Accept(T pair);
}
