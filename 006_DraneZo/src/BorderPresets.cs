internal sealed partial class BorderPresets : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public sealed partial class BorderPreset : XmlElementRule
	{
		/// <summary>
		/// Seven shared instances, each created once when BorderPreset is first initialised, in
		/// declaration order, from a name returned by StringTable5.Lookup; every caller receives
		/// these same objects.
		/// </summary>
		public static BorderPreset PresetOne = new BorderPreset(StringTable5.Lookup(-844214844));

		public static BorderPreset PresetTwo = new BorderPreset(StringTable5.Lookup(-844211412));

		public static BorderPreset PresetThree = new BorderPreset(StringTable5.Lookup(-844211396));

		public static BorderPreset PresetFour = new BorderPreset(StringTable5.Lookup(-844211250));

		public static BorderPreset PresetFive = new BorderPreset(StringTable5.Lookup(-844211233));

		public static BorderPreset PresetSix = new BorderPreset(StringTable5.Lookup(-844212200));

		public static BorderPreset PresetSeven = new BorderPreset(StringTable5.Lookup(-844211218));
	}
}
