/// <summary>
/// Contract for anything that can report its string name through GetName.
/// </summary>
internal interface INamed
{
    string GetName();
}
