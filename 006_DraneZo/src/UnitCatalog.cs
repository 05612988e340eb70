internal sealed partial class UnitCatalog : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class Unit : EnumBase
    {
        /// <summary>
        /// Static fields initialise in textual order; each unit from CreateUnit is sealed after it
        /// receives its two children.
        /// </summary>
        public static Unit FirstUnit = CreateUnit(StringDecoder2.GetString(1581239708));

        public static Unit SecondUnit = CreateUnit(StringDecoder2.GetString(1581239698));

        /// <summary>
        /// Sealed straight away with no children, unlike the two units above.
        /// </summary>
        public static Unit DefaultUnit = (Unit)new Unit(StringDecoder2.GetString(1581226900)).Seal();

        private static Unit CreateUnit(string name)
        {
            Unit unit = new Unit(name);
            // Every unit built here gets the same two named children, each wrapping a decoded text
            // value.
            unit.AddChildren(new ErrorDetail[2]
            {
                new NodeGroup3(StringDecoder2.GetString(1581239715), new XmlWrapper(StringDecoder2.GetString(1581239363))),
                new NodeGroup3(StringDecoder2.GetString(1581239423), new XmlWrapper(StringDecoder2.GetString(1581239322)))
            });
            unit.Seal();
            return unit;
        }
    }
}
