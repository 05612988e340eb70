internal sealed partial class Options4 : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public sealed partial class Option2 : XmlElementRule
    {
		/// <summary>
		/// Four shared instances of the nested option type, each built once from its own looked-up
		/// string.
		/// </summary>
		public static Option2 ModeOne = new Option2(StringTable5.Lookup(-844219110));

		public static Option2 ModeTwo = new Option2(StringTable5.Lookup(-844211309));

		public static Option2 ModeThree = new Option2(StringTable5.Lookup(-844211281));

		public static Option2 ModeFour = new Option2(StringTable5.Lookup(-844211270));
	}
}
