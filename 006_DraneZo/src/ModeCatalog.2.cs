/// <summary>
/// Holds two shared ModeOption instances, Standard and Extended. The fields are not readonly, so
/// they can be reassigned.
/// </summary>
internal sealed class ModeCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable {
	public sealed partial class ModeOption : ErrorDefinition {
		public static ModeCatalog.ModeOption Standard = new ModeCatalog.ModeOption(yhc.gekg(-1076401119));
		public static ModeCatalog.ModeOption Extended = new ModeCatalog.ModeOption(yhc.gekg(-1076401193));
	}
}
