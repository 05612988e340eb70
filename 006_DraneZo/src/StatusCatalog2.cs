/// <summary>
/// Catalog of predefined statuses.
/// </summary>
internal abstract partial class StatusCatalog2 : CatalogBase
{
	/// <summary>
	/// A predefined status.
	/// </summary>
	public sealed partial class Status : ErrorDefinition
	{
		/// <summary>
		/// The four statuses are created once, in order, at type initialization; the fields are not
		/// readonly.
		/// </summary>
		public static StatusCatalog2.Status FirstStatus = new StatusCatalog2.Status(StringResources.GetString(-1076427654));

		public static StatusCatalog2.Status SecondStatus = new StatusCatalog2.Status(StringResources.GetString(-1076427669));

		public static StatusCatalog2.Status ThirdStatus = new StatusCatalog2.Status(StringResources.GetString(-1076427767));

		/// <summary>
		/// Shares its resource key with MarkerCatalog.FifthMarker and ModeCatalog2.FirstMode.
		/// </summary>
		public static StatusCatalog2.Status FourthStatus = new StatusCatalog2.Status(StringResources.GetString(-1076399645));
	}
}
