/// <summary>
/// Contract for adding a dka item either at the end or at the start.
/// </summary>
internal interface IAppender
{
    void Append(dka item);
    void Prepend(dka item);
}
