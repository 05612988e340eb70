internal sealed partial class ItemTypes : IStatusCarrier, IKindProvider, IDescribed, IIdentified
{
	public sealed partial class ItemType : CodeEnumBase
	{
		/// <summary>
		/// Each item type pairs a looked-up name with a flag passed to the constructor, and Ruby
		/// through Citrine, thirteen in all, pass true. The fields are readonly, so these instances
		/// cannot be replaced after type initialization.
		/// </summary>
		public static readonly ItemType Ruby = new ItemType(ResourceLookup.GetString(487779609), true);

		public static readonly ItemType Amber = new ItemType(ResourceLookup.GetString(487779594), true);

		public static readonly ItemType Sydatra = new ItemType(ResourceLookup.GetString(487779645), true);

		public static readonly ItemType Onyx = new ItemType(ResourceLookup.GetString(487780050), true);

		public static readonly ItemType Pearl = new ItemType(ResourceLookup.GetString(487780038), true);

		public static readonly ItemType Opal = new ItemType(ResourceLookup.GetString(487780084), true);

		public static readonly ItemType Topaz = new ItemType(ResourceLookup.GetString(487780074), true);

		public static readonly ItemType Garnet = new ItemType(ResourceLookup.GetString(487779975), true);

		public static readonly ItemType Coral = new ItemType(ResourceLookup.GetString(487780030), true);

		public static readonly ItemType Ebony = new ItemType(ResourceLookup.GetString(487779924), true);

		public static readonly ItemType Sapphire = new ItemType(ResourceLookup.GetString(487779916), true);

		public static readonly ItemType Quartz = new ItemType(ResourceLookup.GetString(487779965), true);

		public static readonly ItemType Citrine = new ItemType(ResourceLookup.GetString(487779857), true);

		/// <summary>
		/// Beryl is the only type here constructed with false. Its resource id is the same one used
		/// for Catalog.Preset.Simple and MarkerKind.Start.
		/// </summary>
		public static readonly ItemType Beryl = new ItemType(ResourceLookup.GetString(487779730), false);
	}
}
