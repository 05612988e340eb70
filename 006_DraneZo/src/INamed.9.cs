/// <summary>
/// Exposes a name string through GetName.
/// </summary>
internal interface INamed
{
    string GetName();
}
