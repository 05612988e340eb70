sealed partial class LineOptions : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class Choice2 : EnumBase
    {
        /// <summary>
        /// Three shared Choice2 values, each built from a fixed text given to its constructor.
        /// </summary>
        public static Choice2 Primary = new Choice2("OAXLink");

        public static Choice2 Secondary = new Choice2("xsname");
        public static Choice2 Tertiary = new Choice2("xsvalue");

    }
}
