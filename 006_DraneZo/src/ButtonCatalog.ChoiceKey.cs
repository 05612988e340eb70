internal sealed partial class ButtonCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
	public sealed partial class ChoiceKey : AttributedEntry
	{
		/// <summary>
		/// Default is built by CreateDefault during static initialization, so it already has its
		/// two attribute entries and has had cwxb called before any code reads it.
		/// </summary>
		public static global::ButtonCatalog.ChoiceKey Default = CreateDefault();

		/// <summary>
		/// Alternate passes true as the second constructor argument where Default passes false, and
		/// no attribute entries are attached to it here.
		/// </summary>
		public static global::ButtonCatalog.ChoiceKey Alternate = new global::ButtonCatalog.ChoiceKey(global::StringResolver.biuy(-1442511761), true);

		private static global::ButtonCatalog.ChoiceKey CreateDefault()
		{
			global::ButtonCatalog.ChoiceKey key = new global::ButtonCatalog.ChoiceKey(global::StringResolver.biuy(-1442511795), false);
			// Each of the two entries pairs a resolved name with a text value, and both are
			// attached before cwxb runs.
			key.cwxa(new global::AttributeItem[2]
			{
				new global::AttributeEntry(global::StringResolver.biuy(-1442511453), new global::AttributeValueText(global::StringResolver.biuy(-1442511482))),
				new global::AttributeEntry(global::StringResolver.biuy(-1442511407), new global::AttributeValueText(global::StringResolver.biuy(-1442511557)))
			});
			key.cwxb();
			return key;
		}
	}
}
