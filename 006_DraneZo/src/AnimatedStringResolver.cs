/// <summary>
/// Serializes the map's animated transform list when the property's flag is set, and its base list
/// otherwise.
/// </summary>
internal sealed class AnimatedStringResolver : TypedHandler<CombinedMap> {
    public override string Format(CombinedMap obj, TextState2 property) {
        if (!property.GetFlag())
            return SerializerRegistry.Serialize<TransformList>(obj.BaseVal);
        return SerializerRegistry.Serialize<TransformList>(obj.AnimVal);
    }
}
