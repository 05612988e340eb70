internal sealed partial class SelectorQuery : AnimatedValue<PathList>
{
    /// <summary>
    /// Builds a new SelectorQuery from the given list and function instead of changing this one.
    /// </summary>
    internal override object CloneWith(PathList a, System.Func<PathList, PathList> b)
    {
        return new SelectorQuery(a, b);
    }
    /// <summary>
    /// The text form comes from the serializer registry.
    /// </summary>
    public override string ToString()
    {
        return SerializerRegistry.Serialize<SelectorQuery>(this);
    }
}
