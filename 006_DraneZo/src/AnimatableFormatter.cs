/// <summary>
/// Serializes the pipeline's animated value when the state's flag is set, otherwise its base value.
/// </summary>
internal sealed class AnimatableFormatter : TypedHandler<Pipeline> {
    public override string Format(Pipeline a, TextState2 b) {
        return SerializerRegistry.Serialize(b.GetFlag() ? a.AnimVal : a.BaseVal);
    }
}
