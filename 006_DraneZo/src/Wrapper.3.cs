/// <summary>
/// Sealed reference box that holds any single object in a public field.
/// </summary>
internal sealed class Wrapper
{
    public object Inner;
}
