/// <summary>
/// Defines three shared ChoiceOption instances. Two are built through one attribute-attaching path;
/// the third only has ffbl applied to a bare instance.
/// </summary>
internal sealed class ChoiceCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable {
	public sealed partial class ChoiceOption : ErrorDefinition {
		public static ChoiceCatalog.ChoiceOption Choice1 = CreateChoice(yhc.gekg(-1076426757));
		public static ChoiceCatalog.ChoiceOption Choice2 = CreateChoice(yhc.gekg(-1076426775));
		/// <summary>
		/// Skips CreateChoice, so no attributes are attached. The value ffbl returns is cast back
		/// and would throw InvalidCastException if it were not a ChoiceOption.
		/// </summary>
		public static ChoiceCatalog.ChoiceOption Choice3 = (ChoiceCatalog.ChoiceOption)new ChoiceCatalog.ChoiceOption(yhc.gekg(-1076399645)).ffbl();

		/// <summary>
		/// Attaches the same two ErrorDetail attributes through ffbk before calling ffbl, so
		/// Choice1 and Choice2 differ only by name.
		/// </summary>
		private static ChoiceCatalog.ChoiceOption CreateChoice(string name) {
			ChoiceCatalog.ChoiceOption option = new ChoiceCatalog.ChoiceOption(name);
			option.ffbk(new IAttribute[] {
				new ErrorDetail(yhc.gekg(-1076426856), new ErrorValue(yhc.gekg(-1076426824))), 
				new ErrorDetail(yhc.gekg(-1076426940), new ErrorValue(yhc.gekg(-1076426911)))
			});
			option.ffbl();
			return option;
		}
	}
}
