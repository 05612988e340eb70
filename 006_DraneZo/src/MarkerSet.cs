internal sealed partial class MarkerSet : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class Marker : EnumBase
    {
        /// <summary>
        /// Four shared Marker values, each created once during type initialization from a decoded
        /// string and then reused on every access to its field.
        /// </summary>
        public static readonly Marker Standard = new Marker(StringDecoder2.GetString(1580242445));
        public static readonly Marker Alternate = new Marker(StringDecoder2.GetString(1580242528));
        public static readonly Marker Extended = new Marker(StringDecoder2.GetString(1581236544));
        public static readonly Marker Custom = new Marker(StringDecoder2.GetString(1581236581));
    }
}
