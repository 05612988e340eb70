/// <summary>
/// Serializes a SelectorQuery's path list through SerializerRegistry, taking AnimVal when the
/// state's flag is set and BaseVal otherwise.
/// </summary>
internal sealed class AnimatedLengthConverter : TypedHandler<SelectorQuery>
{
    public override string Format(SelectorQuery value, TextState2 state)
    {
        PathList list;
        if (!state.GetFlag())
        {
            list = value.BaseVal;
        }
        else
        {
            list = value.AnimVal;
        }

        return SerializerRegistry.Serialize<PathList>(list);
    }
}
