internal sealed partial class Primitive2 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class PrimitiveKind : EnumBase
    {
        /// <summary>
        /// The four shared kinds are created once, in declaration order, when PrimitiveKind is
        /// first initialized, each from its own StringDecoder2 text.
        /// </summary>
        public static PrimitiveKind Standard = new PrimitiveKind(StringDecoder2.GetString(1581226900));
        public static PrimitiveKind Alternate = new PrimitiveKind(StringDecoder2.GetString(1581250532));
        public static PrimitiveKind Fallback = new PrimitiveKind(StringDecoder2.GetString(1581250551));
        public static PrimitiveKind Extended = new PrimitiveKind(StringDecoder2.GetString(1581250438));
    }
}
