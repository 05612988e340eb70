/// <summary>
/// Holds the nested Descriptor rules for this element's XML form. Each Descriptor is a named
/// XmlElementRule that is sealed once it has been built.
/// </summary>
internal sealed class SpecialAttributes : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable
{
	public sealed class Descriptor : XmlElementRule
	{
		private Descriptor(string name, bool addDefaultRule = true)
			: base(name, new FilterRule[0])
		{
			// When asked, adds one default rule: a node group wrapping a single element item. The
			// rule is sealed whether or not this rule was added.
			if (addDefaultRule)
			{
				AddRules(new FilterRule[1]
				{
					new NodeGroup(StringTable5.Lookup(-844218439), new XmlElementItem(StringTable5.Lookup(-844220322)))
				});
			}
			Seal();
		}

		/// <summary>
		/// Primary and Quinary are built without the default rule; Secondary, Tertiary and
		/// Quaternary include it.
		/// </summary>
		public static Descriptor Primary = new Descriptor(StringTable5.Lookup(-844218567), false);

		public static Descriptor Secondary = new Descriptor(StringTable5.Lookup(-844218409), true);

		public static Descriptor Tertiary = new Descriptor(StringTable5.Lookup(-844218397), true);

		public static Descriptor Quaternary = new Descriptor(StringTable5.Lookup(-844218369), true);

		public static Descriptor Quinary = new Descriptor(StringTable5.Lookup(-844218486), false);
	}
}
