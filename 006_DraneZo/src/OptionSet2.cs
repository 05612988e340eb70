internal sealed class OptionSet2 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState
{
    public sealed class OptionKind : EnumBase
    {
        /// <summary>
        /// Extended kinds get one extra child before sealing, since Seal must come after every
        /// AddChildren call.
        /// </summary>
        private OptionKind(string name, bool extended = false) : base(name, System.Array.Empty<ErrorDetail>())
        {
            if (extended) AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581226964), new XmlWrapper(StringDecoder2.GetString(1581227000))), });
            Seal();
        }
        /// <summary>
        /// Only Extended passes true, so Standard and Compact carry no children.
        /// </summary>
        public static OptionKind Standard = new OptionKind(StringDecoder2.GetString(1581226900), false);
        public static OptionKind Compact = new OptionKind(StringDecoder2.GetString(1581226917), false);
        public static OptionKind Extended = new OptionKind(StringDecoder2.GetString(1581226934), true);
    }
}
