/// <summary>
/// Holds FunctionDescriptor, a rule set that is sealed during construction and, through its private
/// constructor, exists only as three static instances.
/// </summary>
internal sealed class RegexFunctionSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable
{
    public sealed class FunctionDescriptor : XmlElementRule
    {
        private FunctionDescriptor(string id, bool renderOnly = false)
            : base(id, new FilterRule[0])
        {
            if (renderOnly)
            {
                // Only Conditional is built with renderOnly set, so only it gets this extra rule
                // group; Search and Replace start with no rules.
                AddRules(new FilterRule[] { new NodeGroup(StringTable5.Lookup(-844219046), new XmlElementItem(StringTable5.Lookup(-844219010))) });
            }
            Seal();
        }

        public static FunctionDescriptor Search = new FunctionDescriptor(StringTable5.Lookup(-844219110));
        public static FunctionDescriptor Replace = new FunctionDescriptor(StringTable5.Lookup(-844219093));
        public static FunctionDescriptor Conditional = new FunctionDescriptor(StringTable5.Lookup(-844219080), true);
    }
}
