/// <summary>
/// Catalog of predefined markers.
/// </summary>
internal sealed partial class MarkerCatalog : CatalogBase, IDescribable, IIdentified, IExportable
{
	/// <summary>
	/// A predefined marker.
	/// </summary>
	public sealed partial class Marker : ErrorDefinition
	{
		/// <summary>
		/// The five markers are built once, in order, when the type initializes; the fields are
		/// readonly, so they keep these instances.
		/// </summary>
		public static readonly MarkerCatalog.Marker FirstMarker = new MarkerCatalog.Marker(StringResources.GetString(-1076402898));

		public static readonly MarkerCatalog.Marker SecondMarker = new MarkerCatalog.Marker(StringResources.GetString(-1076403002));

		public static readonly MarkerCatalog.Marker ThirdMarker = new MarkerCatalog.Marker(StringResources.GetString(-1076402969));

		public static readonly MarkerCatalog.Marker FourthMarker = new MarkerCatalog.Marker(StringResources.GetString(-1076403068));

		/// <summary>
		/// Uses the same resource key as ModeCatalog2.FirstMode and StatusCatalog2.FourthStatus, so
		/// all three get the same name string.
		/// </summary>
		public static readonly MarkerCatalog.Marker FifthMarker = new MarkerCatalog.Marker(StringResources.GetString(-1076399645));
	}
}
