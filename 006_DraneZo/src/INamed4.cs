/// <summary>
/// Exposes a single string name through GetName.
/// </summary>
internal interface INamed4
{
    string GetName();
}
