/// <summary>
/// Contract for objects that expose a string name.
/// </summary>
internal interface INamed
{
    string GetName();
}
