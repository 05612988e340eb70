/// <summary>
/// Builds two shared FormatOption instances. Plain is finished inside its constructor, while Rich
/// is created unfinished so that seven ErrorDetail attributes can be attached through ffbk before
/// ffbl runs.
/// </summary>
internal sealed class FormatCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable {
	public sealed class FormatOption : ErrorDefinition {
		/// <summary>
		/// The constructor is private, so only this class creates options. Passing complete as
		/// false defers ffbl, and the caller must then call it after attaching attributes.
		/// </summary>
		private FormatOption(string name, bool complete = true) : base(name, System.Array.Empty<IAttribute>()) {
			if (complete) {
				ffbl();
			}
		}
		
		public static FormatCatalog.FormatOption Plain = new FormatCatalog.FormatOption(yhc.gekg(-1076403831), true);
		/// <summary>
		/// Static fields initialize in textual order, so CreateRich runs after Plain is assigned,
		/// during type initialization.
		/// </summary>
		public static FormatCatalog.FormatOption Rich = CreateRich();
		
		private static FormatCatalog.FormatOption CreateRich() {
			FormatCatalog.FormatOption option = new FormatCatalog.FormatOption(yhc.gekg(-1076399731), false);
			option.ffbk(new IAttribute[] {
				new ErrorDetail(yhc.gekg(-1076403803), new ErrorValue(yhc.gekg(-1076403899))), 
				new ErrorDetail(yhc.gekg(-1076403942), new ErrorValue(yhc.gekg(-1076403918))), 
				new ErrorDetail(yhc.gekg(-1076404017), new ErrorValue(yhc.gekg(-1076404073))), 
				new ErrorDetail(yhc.gekg(-1076404132), new ErrorValue(yhc.gekg(-1076404124))), 
				new ErrorDetail(yhc.gekg(-1076404191), new ErrorValue(yhc.gekg(-1076400182))), 
				new ErrorDetail(yhc.gekg(-1076400208), new ErrorValue(yhc.gekg(-1076400302))), 
				new ErrorDetail(yhc.gekg(-1076400367), new ErrorValue(yhc.gekg(-1076400333)))
			});
			option.ffbl();
			return option;
		}
	}
}
