/// <summary>
/// Key and value object pair with an integer priority.
/// </summary>
internal sealed class ObjectPair
{
    public object Key;
    public object Value;
    public int Priority;
}
