/*
 * Serializes a length list to text, choosing its animated value or its base value by a flag on the
 * text state.
 */
#nullable disable

internal sealed class AnimatedStringResolver2 : TypedHandler<AnimatedLengthList>
{
  public override string Format(AnimatedLengthList list, TextState2 state)
  {
    LengthList value;
    // A cleared flag picks BaseVal and a set flag picks AnimVal; the chosen list is then handed to
    // the serializer registry.
    if (!state.GetFlag())
      value = list.BaseVal;
    else
      value = list.AnimVal;
    return SerializerRegistry.Serialize<LengthList>(value);
  }
}
