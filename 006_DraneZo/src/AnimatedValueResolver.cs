/// <summary>
/// Serializes a length binder's value, choosing its animated value when the state's flag is set and
/// its base value otherwise.
/// </summary>
internal sealed class AnimatedValueResolver : TypedHandler<LengthBinder>
{
    public override string Format(LengthBinder binder, TextState2 state)
    {
        LengthValue length;
        if (!state.GetFlag())
        {
            length = binder.BaseVal;
        }
        else
        {
            length = binder.AnimVal;
        }
        return SerializerRegistry.Serialize<LengthValue>(length);
    }
}
