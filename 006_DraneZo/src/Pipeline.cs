internal sealed partial class Pipeline : AnimatedValue<SvgPathSegList>
{
    /// <summary>
    /// Returns a new Pipeline bound to the given source and resolver and leaves this one unchanged.
    /// </summary>
    internal override object CloneWith(SvgPathSegList propertySource, global::System.Func<SvgPathSegList, SvgPathSegList> resolver)
    {
        return new Pipeline(propertySource, resolver);
    }

    /// <summary>
    /// The text form comes from the Pipeline serializer in SerializerRegistry.
    /// </summary>
    public override string ToString()
    {
        return SerializerRegistry.Serialize<Pipeline>(this);
    }
}
