internal abstract partial class CatalogBase : EntityBase {
	public sealed partial class Catalog : EntityBase, global::CatalogBase.vnc, ArgumentSource, ISerializable {
		public sealed partial class CatalogKey : AttributedEntry
		{
			/// <summary>
			/// Eight shared CatalogKey instances are created in declaration order, KeyOne first,
			/// when CatalogKey's static fields initialize. Each is built from the single string
			/// that StringResolver.biuy returns for its own integer argument.
			/// </summary>
			public static global::CatalogBase.Catalog.CatalogKey KeyOne = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505744));

			public static global::CatalogBase.Catalog.CatalogKey KeyTwo = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505754));

			public static global::CatalogBase.Catalog.CatalogKey KeyThree = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505764));

			public static global::CatalogBase.Catalog.CatalogKey KeyFour = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505933));

			/// <summary>
			/// Unlike ChoiceKey, these keys use a one-argument constructor with no boolean flag,
			/// and no attribute entries are attached to them here.
			/// </summary>
			public static global::CatalogBase.Catalog.CatalogKey KeyFive = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505946));

			public static global::CatalogBase.Catalog.CatalogKey KeySix = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505957));

			public static global::CatalogBase.Catalog.CatalogKey KeySeven = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505972));

			/// <summary>
			/// KeyEight is the last field initialized, so any read made after CatalogKey's static
			/// initialization finds all eight keys in place.
			/// </summary>
			public static global::CatalogBase.Catalog.CatalogKey KeyEight = new global::CatalogBase.Catalog.CatalogKey(global::StringResolver.biuy(-1442505858));
		}
	}
}
