internal abstract partial class TokenType : ChainBase
{
    public sealed partial class TokenTypeValue : XmlElementRule
    {
        /// <summary>
        /// Five shared instances, each created when the type is initialized from its own looked-up
        /// string. These are plain static fields, so reassigning one changes it for every user.
        /// </summary>
        public static TokenTypeValue Primary = new TokenTypeValue(StringTable5.Lookup(-844219727));

        public static TokenTypeValue Secondary = new TokenTypeValue(StringTable5.Lookup(-844219572));

        public static TokenTypeValue Tertiary = new TokenTypeValue(StringTable5.Lookup(-844219110));

        public static TokenTypeValue Quaternary = new TokenTypeValue(StringTable5.Lookup(-844219559));

        public static TokenTypeValue Quinary = new TokenTypeValue(StringTable5.Lookup(-844219531));
    }
}
