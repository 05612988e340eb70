/// <summary>
/// Holds two readonly FlagOption instances, Enabled and Disabled, created once when FlagOption is
/// initialized.
/// </summary>
internal sealed class FlagCatalog : CatalogBase, IDescribable, IIdentified, IExportable {
	public sealed partial class FlagOption : ErrorDefinition {
		public static readonly FlagCatalog.FlagOption Enabled = new FlagCatalog.FlagOption(yhc.gekg(-1076399645));
		public static readonly FlagCatalog.FlagOption Disabled = new FlagCatalog.FlagOption(yhc.gekg(-1076399726));
	}
}
