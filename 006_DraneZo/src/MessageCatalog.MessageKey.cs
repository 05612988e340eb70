internal sealed partial class MessageCatalog : EntityBase, IIdentifiable, Described, ISerializable {
	public sealed partial class MessageKey : AttributedEntry
	{
		/// <summary>
		/// Three shared MessageKey instances, each built from one string resolved from a fixed
		/// integer. Because the fields are readonly, they cannot be reassigned after static
		/// initialization.
		/// </summary>
		public static readonly global::MessageCatalog.MessageKey PrimaryKey = new global::MessageCatalog.MessageKey(global::StringResolver.biuy(-1442504791));

		public static readonly global::MessageCatalog.MessageKey SecondaryKey = new global::MessageCatalog.MessageKey(global::StringResolver.biuy(-1442504824));

		public static readonly global::MessageCatalog.MessageKey TertiaryKey = new global::MessageCatalog.MessageKey(global::StringResolver.biuy(-1442504744));
	}
}
