/// <summary>
/// Returns a string name.
/// </summary>
internal interface INamed
{
    string GetName();
}
