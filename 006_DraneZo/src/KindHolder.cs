internal sealed partial class KindHolder : GroupNode3, IRenderable3, IRenderable, INamed3
{
    public sealed partial class StateKind : EnumBase
    {
        /// <summary>
        /// Three fixed instances, each created once when the class is initialized, from decoded
        /// name strings.
        /// </summary>
        public static readonly StateKind Default = new StateKind(StringDecoder2.GetString(1581247492));
        public static readonly StateKind Active = new StateKind(StringDecoder2.GetString(1581247527));
        public static readonly StateKind Closed = new StateKind(StringDecoder2.GetString(1581247703));
    }
}
