/// <summary>
/// Collects color lookups into two arrays, six shades in PrimaryColors and three accents in
/// SecondaryColors, filled once in the static constructor in the listed order. The array references
/// are readonly, but their elements can still be replaced.
/// </summary>
internal static class Lookups
{
	internal static class ColorGroups
	{
		public static readonly ILookup[] PrimaryColors;

		public static readonly ILookup[] SecondaryColors;

		static ColorGroups()
		{
			PrimaryColors = new ILookup[6]
			{
				LookupCatalog.Colors.Shade1,
				LookupCatalog.Colors.Shade2,
				LookupCatalog.Colors.Shade3,
				LookupCatalog.Colors.Shade4,
				LookupCatalog.Colors.Shade5,
				LookupCatalog.Colors.Shade6
			};
			SecondaryColors = new ILookup[3]
			{
				LookupCatalog.Colors.Accent1,
				LookupCatalog.Colors.Accent2,
				LookupCatalog.Colors.Accent3
			};
		}
	}
}
