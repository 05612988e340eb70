internal sealed partial class ColorSchemeSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable
{
    /// <summary>
    /// Shared rule object that allowed tokens add to their rule set; Instance is the single object
    /// they all reference.
    /// </summary>
    public sealed class SharedMarker : NodeGroup, IMarkerGroup, FilterRule, IDescribable
    {
        public static SharedMarker Instance = new SharedMarker();
    }

    public sealed class NamedToken : XmlElementRule
    {
        /// <summary>
        /// Starts with an empty rule array and adds SharedMarker.Instance only when allowed is
        /// true, which is the default.
        /// </summary>
        private NamedToken(string name, bool allowed = true)
            : base(name, new FilterRule[0])
        {
            if (allowed)
            {
                AddRules(new FilterRule[] { SharedMarker.Instance });
            }
        }

        /// <summary>
        /// Each token is named by a string-table lookup; Token01 through Token13 pass true and so
        /// carry the shared marker rule.
        /// </summary>
        public static NamedToken Token01 = new NamedToken(StringTable5.Lookup(-844218975), true);

        public static NamedToken Token02 = new NamedToken(StringTable5.Lookup(-844218958), true);

        public static NamedToken Token03 = new NamedToken(StringTable5.Lookup(-844218803), true);

        public static NamedToken Token04 = new NamedToken(StringTable5.Lookup(-844218790), true);

        public static NamedToken Token05 = new NamedToken(StringTable5.Lookup(-844218762), true);

        public static NamedToken Token06 = new NamedToken(StringTable5.Lookup(-844218876), true);

        public static NamedToken Token07 = new NamedToken(StringTable5.Lookup(-844218862), true);

        public static NamedToken Token08 = new NamedToken(StringTable5.Lookup(-844218825), true);

        public static NamedToken Token09 = new NamedToken(StringTable5.Lookup(-844218674), true);

        public static NamedToken Token10 = new NamedToken(StringTable5.Lookup(-844218652), true);

        public static NamedToken Token11 = new NamedToken(StringTable5.Lookup(-844218628), true);

        public static NamedToken Token12 = new NamedToken(StringTable5.Lookup(-844218739), true);

        public static NamedToken Token13 = new NamedToken(StringTable5.Lookup(-844218727), true);

        /// <summary>
        /// Token14 passes false, so its rule set stays empty.
        /// </summary>
        public static NamedToken Token14 = new NamedToken(StringTable5.Lookup(-844219110), false);
    }
}
