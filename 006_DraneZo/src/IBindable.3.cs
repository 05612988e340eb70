/// <summary>
/// Extends IConfigReader and IReadyNotifier2 with generic Resolve, an attached check and a key.
/// </summary>
internal interface IBindable : IConfigReader, IReadyNotifier2
{
    object Resolve<T>();

    bool IsAttached();

    string GetKey();
}
