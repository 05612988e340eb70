/// <summary>
/// Stateless class with only an empty public constructor.
/// </summary>
internal class ObjectHolder
{
    public ObjectHolder()
    {
    }
}
