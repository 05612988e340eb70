internal sealed partial class ParameterCatalog : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class PairParameter : EnumBase, IRangeRule, Element3, INamed3
    {
        /// <summary>
        /// Names of the two children, in the order each factory adds them; the factories decode the
        /// same two strings again for their child groups.
        /// </summary>
        private static readonly string[] childNames = new string[2]
        {
            StringDecoder2.GetString(1581236503),
            StringDecoder2.GetString(1581236538)
        };

        /// <summary>
        /// Creates a parameter under its own decoded name, with two children holding first and
        /// second as indexed items; CreateEnd and CreateCenter differ only in that name.
        /// </summary>
        public static PairParameter CreateStart(int first, int second)
        {
            PairParameter parameter = new PairParameter(StringDecoder2.GetString(1581236697));
            parameter.AddChildren(new ErrorDetail[2]
            {
                new NodeGroup3(StringDecoder2.GetString(1581236503), new IndexedItem8(first)),
                new NodeGroup3(StringDecoder2.GetString(1581236538), new IndexedItem8(second))
            });
            return parameter;
        }

        public static PairParameter CreateEnd(int first, int second)
        {
            PairParameter parameter = new PairParameter(StringDecoder2.GetString(1581236713));
            parameter.AddChildren(new ErrorDetail[2]
            {
                new NodeGroup3(StringDecoder2.GetString(1581236503), new IndexedItem8(first)),
                new NodeGroup3(StringDecoder2.GetString(1581236538), new IndexedItem8(second))
            });
            return parameter;
        }

        public static PairParameter CreateCenter(int first, int second)
        {
            PairParameter parameter = new PairParameter(StringDecoder2.GetString(1581236725));
            parameter.AddChildren(new ErrorDetail[2]
            {
                new NodeGroup3(StringDecoder2.GetString(1581236503), new IndexedItem8(first)),
                new NodeGroup3(StringDecoder2.GetString(1581236538), new IndexedItem8(second))
            });
            return parameter;
        }

        /// <summary>
        /// Adds the rules as further children of this instance and returns the same instance, so
        /// the call can be chained after a factory.
        /// </summary>
        public PairParameter WithRules(IRuleItem[] rules)
        {
            AddChildren(rules);
            return this;
        }

        /// <summary>
        /// Returns the shared static array itself, so every instance reports the same two names.
        /// </summary>
        internal override string[] GetChildNames()
        {
            return childNames;
        }
    }
}
