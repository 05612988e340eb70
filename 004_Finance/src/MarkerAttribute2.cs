/// <summary>
/// An empty attribute class with no members, applied to itself.
/// </summary>
[MarkerAttribute2]
internal sealed class MarkerAttribute2 : System.Attribute
{
    public MarkerAttribute2()
    {
    }
}
