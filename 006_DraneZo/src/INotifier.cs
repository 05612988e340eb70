/// <summary>
/// Notify passes an IContentWriter to the implementer and returns nothing.
/// </summary>
internal interface INotifier
{
    void Notify(IContentWriter p0);
}
