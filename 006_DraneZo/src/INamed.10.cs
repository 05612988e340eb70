/// <summary>
/// Internal single-method contract that returns a name string.
/// </summary>
internal interface INamed
{
    string GetName();
}
