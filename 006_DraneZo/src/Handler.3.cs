/// <summary>
/// Declares one method that registers the implementer with a given Registry.
/// </summary>
internal interface Handler
{
    void Register(Registry registry);
}
