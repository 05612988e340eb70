internal sealed partial class StyleCatalog : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public sealed partial class ReferenceKind : XmlElementRule
	{
		/// <summary>
		/// Nine shared ReferenceKind values. Each is constructed once, with a name from
		/// StringTable5, when the nested class is first used.
		/// </summary>
		public static StyleCatalog.ReferenceKind Variant1 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844208481));
		public static StyleCatalog.ReferenceKind Variant2 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844215184));
		public static StyleCatalog.ReferenceKind Variant3 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844215221));
		public static StyleCatalog.ReferenceKind Variant4 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844208472));
		public static StyleCatalog.ReferenceKind Variant5 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844208313));
		public static StyleCatalog.ReferenceKind Variant6 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844208302));
		public static StyleCatalog.ReferenceKind Variant7 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844208276));
		public static StyleCatalog.ReferenceKind Variant8 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844215101));
		public static StyleCatalog.ReferenceKind Variant9 = new StyleCatalog.ReferenceKind(StringTable5.Lookup(-844215272));
	}

	public sealed partial class StyleProfile : XmlElementRule, StyleCatalog.IProfile, FilterBlock, IDescribable
	{
		/// <summary>
		/// Static initializers run in text order, so Primary and Secondary are built and sealed by
		/// their helper methods before the five Extra profiles. The Extra profiles are constructed
		/// with the flag true and get no rules here.
		/// </summary>
		public static StyleCatalog.StyleProfile Primary = CreatePrimary();
		public static StyleCatalog.StyleProfile Secondary = CreateSecondary();
		public static StyleCatalog.StyleProfile Extra1 = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844209010), true);
		public static StyleCatalog.StyleProfile Extra2 = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844208967), true);
		public static StyleCatalog.StyleProfile Extra3 = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844208782), true);
		public static StyleCatalog.StyleProfile Extra4 = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844208851), true);
		public static StyleCatalog.StyleProfile Extra5 = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844219110), true);

		private static StyleCatalog.StyleProfile CreatePrimary()
		{
			// Both built-in profiles pass false as the constructor flag, while the Extra profiles
			// pass true.
			StyleCatalog.StyleProfile profile = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844219080), false);
			// Primary gets four NodeGroup rules. Each rule pairs a name from StringTable5 with a
			// single XmlElementItem.
			profile.AddRules(new FilterRule[]
			{
				new NodeGroup(StringTable5.Lookup(-844208676), new XmlElementItem(StringTable5.Lookup(-844208650))),
				new NodeGroup(StringTable5.Lookup(-844208747), new XmlElementItem(StringTable5.Lookup(-844208722))),
				new NodeGroup(StringTable5.Lookup(-844208564), new XmlElementItem(StringTable5.Lookup(-844208537))),
				new NodeGroup(StringTable5.Lookup(-844208633), new XmlElementItem(StringTable5.Lookup(-844208623)))
			});
			// Seal is called only after AddRules, so each profile holds its full rule set by the
			// time it is sealed.
			profile.Seal();
			return profile;
		}

		private static StyleCatalog.StyleProfile CreateSecondary()
		{
			StyleCatalog.StyleProfile profile = new StyleCatalog.StyleProfile(StringTable5.Lookup(-844208592), false);
			// Secondary repeats the first two rules of Primary with the same lookup keys, then
			// adds a third rule of its own, giving three rules instead of four.
			profile.AddRules(new FilterRule[]
			{
				new NodeGroup(StringTable5.Lookup(-844208676), new XmlElementItem(StringTable5.Lookup(-844208650))),
				new NodeGroup(StringTable5.Lookup(-844208747), new XmlElementItem(StringTable5.Lookup(-844208722))),
				new NodeGroup(StringTable5.Lookup(-844208439), new XmlElementItem(StringTable5.Lookup(-844208423)))
			});
			profile.Seal();
			return profile;
		}
	}
}
