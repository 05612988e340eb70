/// <summary>
/// Catalog of predefined modes.
/// </summary>
internal sealed partial class ModeCatalog2 : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable
{
	/// <summary>
	/// A predefined mode.
	/// </summary>
	public sealed partial class Mode : ErrorDefinition
	{
		/// <summary>
		/// Same resource key as MarkerCatalog.FifthMarker, so both get the same name; these fields
		/// are not readonly and can be reassigned.
		/// </summary>
		public static ModeCatalog2.Mode FirstMode = new ModeCatalog2.Mode(StringResources.GetString(-1076399645));

		public static ModeCatalog2.Mode SecondMode = new ModeCatalog2.Mode(StringResources.GetString(-1076421766));

		public static ModeCatalog2.Mode ThirdMode = new ModeCatalog2.Mode(StringResources.GetString(-1076421866));

		/// <summary>
		/// Last of the four, built in declaration order at type initialization.
		/// </summary>
		public static ModeCatalog2.Mode FourthMode = new ModeCatalog2.Mode(StringResources.GetString(-1076421885));
	}
}
