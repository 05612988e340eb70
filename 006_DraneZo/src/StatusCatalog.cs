/// <summary>
/// Defines five shared StatusCode values, created in textual order. Option1 takes its name from the
/// same yhc.gekg number as FormatCatalog.FormatOption.Plain.
/// </summary>
internal sealed class StatusCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable {
	public sealed partial class StatusCode : ErrorDefinition {
		public static StatusCatalog.StatusCode Option1 = new StatusCatalog.StatusCode(yhc.gekg(-1076403831));
		public static StatusCatalog.StatusCode Option2 = new StatusCatalog.StatusCode(yhc.gekg(-1076426965));
		public static StatusCatalog.StatusCode Option3 = new StatusCatalog.StatusCode(yhc.gekg(-1076427061));
		public static StatusCatalog.StatusCode Option4 = new StatusCatalog.StatusCode(yhc.gekg(-1076427030));
		public static StatusCatalog.StatusCode Option5 = new StatusCatalog.StatusCode(yhc.gekg(-1076427087));
	}
}
