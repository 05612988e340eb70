internal sealed partial class ChartPresets : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public sealed partial class ChartPreset : XmlElementRule
	{
		/// <summary>
		/// High and Medium are created with true and get no rules; only the default is built with
		/// false and extra rules.
		/// </summary>
		public static ChartPreset PresetHigh = new ChartPreset(StringTable5.Lookup(-844216269), true);

		public static ChartPreset PresetMedium = new ChartPreset(StringTable5.Lookup(-844216124), true);

		public static ChartPreset PresetDefault = ChartPreset.CreateDefault();

		private static ChartPreset CreateDefault()
		{
			ChartPreset result = new ChartPreset(StringTable5.Lookup(-844216108), false);
			// The single NodeGroup rule is added before Seal is called on the result.
			result.AddRules(new FilterRule[]
			{
				new NodeGroup(StringTable5.Lookup(-844216081), new XmlElementItem(StringTable5.Lookup(-844216079)))
			});
			result.Seal();
			return result;
		}
	}
}
