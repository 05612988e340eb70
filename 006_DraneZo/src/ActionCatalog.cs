/// <summary>
/// Exposes two shared ActionOption instances, Primary and Secondary, each created once from the
/// string yhc.gekg returns for a fixed number.
/// </summary>
internal sealed class ActionCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable {
	public sealed partial class ActionOption : ErrorDefinition {
		public static ActionCatalog.ActionOption Primary = new ActionCatalog.ActionOption(yhc.gekg(-1076401086));
		public static ActionCatalog.ActionOption Secondary = new ActionCatalog.ActionOption(yhc.gekg(-1076401029));
	}
}
