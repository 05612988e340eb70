/// <summary>
/// Single-method contract that returns a key name string for the implementing object.
/// </summary>
internal interface INamed
{
    string GetKeyName();
}
