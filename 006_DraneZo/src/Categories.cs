internal abstract partial class Categories : IStatusCarrier
{
	public sealed partial class CategoryOption : CodeEnumBase, ICategory, ILocalizable, IIdentified
	{
		/// <summary>
		/// Nine keyword strings from the resource table, filled before any option is created.
		/// </summary>
		private static readonly string[] Keywords;

		public static readonly CategoryOption Plain;

		public static readonly CategoryOption Secured;

		public static readonly CategoryOption Limited;

		public static readonly CategoryOption Restricted;

		public static readonly CategoryOption Other;

		/// <summary>
		/// Plain and Other are only constructed, while Secured, Limited and Restricted each get one
		/// rule and are passed through Register(), whose result is cast back to CategoryOption.
		/// Keywords is filled first, so it is already set when the options are built.
		/// </summary>
		static CategoryOption()
		{
			Keywords = new string[9]
			{
				ResourceLookup.GetString(487777253),
				ResourceLookup.GetString(487777038),
				ResourceLookup.GetString(487777059),
				ResourceLookup.GetString(487777499),
				ResourceLookup.GetString(487777526),
				ResourceLookup.GetString(487777425),
				ResourceLookup.GetString(487777420),
				ResourceLookup.GetString(487777149),
				ResourceLookup.GetString(487777214)
			};
			Plain = new CategoryOption(ResourceLookup.GetString(488497315));
			Secured = (CategoryOption)new CategoryOption(ResourceLookup.GetString(487777440), new CategoryRule[1] { SecurityRules.Required }).Register();
			Limited = (CategoryOption)new CategoryOption(ResourceLookup.GetString(487777367), new CategoryRule[1] { AccessRules.Limited }).Register();
			Restricted = (CategoryOption)new CategoryOption(ResourceLookup.GetString(487777348), new CategoryRule[1] { AccessRules.Denied }).Register();
			Other = new CategoryOption(ResourceLookup.GetString(487777402));
		}
	}
}
