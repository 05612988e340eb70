/// <summary>
/// Single-method contract returning a name string.
/// </summary>
internal interface INamed3 {
    string Name();
}
