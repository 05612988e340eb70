/// <summary>
/// Exposes one getter that returns a string name.
/// </summary>
internal interface INamed2
{
    string GetName();
}
