/// <summary>
/// Catalog of predefined button kinds.
/// </summary>
internal sealed partial class ButtonCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable
{
	/// <summary>
	/// A predefined button kind.
	/// </summary>
	public sealed partial class ButtonKind : ErrorDefinition
	{
		/// <summary>
		/// Each of the seven kinds is built once, in declaration order, when the type initializes,
		/// from a name looked up in StringResources by its integer key.
		/// </summary>
		public static ButtonCatalog.ButtonKind FirstButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076403831));

		/// <summary>
		/// Public and not readonly, as are the other kinds here, so code that assigns the field
		/// swaps the shared instance for every later reader.
		/// </summary>
		public static ButtonCatalog.ButtonKind SecondButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076421743));

		public static ButtonCatalog.ButtonKind ThirdButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076421759));

		public static ButtonCatalog.ButtonKind FourthButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076421705));

		public static ButtonCatalog.ButtonKind FifthButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076421722));

		public static ButtonCatalog.ButtonKind SixthButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076420883));

		public static ButtonCatalog.ButtonKind SeventhButton = new ButtonCatalog.ButtonKind(StringResources.GetString(-1076421801));
	}
}
