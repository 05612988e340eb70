/// <summary>
/// Builds a string from a decoded format template, with one decoded value followed by the
/// rectangle's serialized X, Y, width and height as arguments.
/// </summary>
internal sealed class BoundsFormatter : TypedHandler<SvgRectangle> {
    public override string Format(SvgRectangle a, TextState2 b) {
        return string.Format(
            StringDecoder2.GetString(1580335618),
            StringDecoder2.GetString(1580706615),
            SerializerRegistry.Serialize(a.X),
            SerializerRegistry.Serialize(a.Y),
            SerializerRegistry.Serialize(a.Width),
            SerializerRegistry.Serialize(a.Height));
    }
}
