/// <summary>
/// Anything that reports a name string.
/// </summary>
internal interface INamed
{
    string GetName();
}
