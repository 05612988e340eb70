/*
 * Holds one instance of each of nine tag categories as static, read-only entry points. The static
 * constructor runs once, before any member is first used. It creates each category and hands it to
 * a SetCategory overload, and the compiler picks that overload by the argument's static type, so
 * each call fills exactly one field. The categories are then exposed through expression-bodied
 * getters that return the stored field.
 */
namespace GalnoRas.Metadata.Tagging
{
	public static class Tags
	{
		private static PersonTagCategory person;

		private static ToolTagCategory tool;

		private static TimeTagCategory time;

		private static ContentTagCategory content;

		private static PropertyTypeTagCategory propertyType;

		private static DocumentTagCategory document;

		private static OriginTagCategory origin;

		private static CorporateTagCategory corporate;

		private static LegalTagCategory legal;

		public static PersonTagCategory Person => person;

		public static ToolTagCategory Tool => tool;

		public static TimeTagCategory Time => time;

		public static ContentTagCategory Content => content;

		public static PropertyTypeTagCategory PropertyType => propertyType;

		public static DocumentTagCategory Document => document;

		public static OriginTagCategory Origin => origin;

		public static CorporateTagCategory Corporate => corporate;

		public static LegalTagCategory Legal => legal;

		/// <summary>
		/// Because this runs before any Tags property is read, the getters never see unset fields;
		/// if a category constructor throws, every later use of Tags fails with
		/// TypeInitializationException.
		/// </summary>
		static Tags()
		{
			SetCategory(new PersonTagCategory());
			SetCategory(new ToolTagCategory());
			SetCategory(new TimeTagCategory());
			SetCategory(new ContentTagCategory());
			SetCategory(new PropertyTypeTagCategory());
			SetCategory(new DocumentTagCategory());
			SetCategory(new OriginTagCategory());
			SetCategory(new CorporateTagCategory());
			SetCategory(new LegalTagCategory());
		}

		/// <summary>
		/// The overloads differ only by parameter type, so adding a category needs a new field,
		/// property, overload and constructor call.
		/// </summary>
		private static void SetCategory(PersonTagCategory category)
		{
			person = category;
		}

		private static void SetCategory(ToolTagCategory category)
		{
			tool = category;
		}

		private static void SetCategory(TimeTagCategory category)
		{
			time = category;
		}

		private static void SetCategory(ContentTagCategory category)
		{
			content = category;
		}

		private static void SetCategory(PropertyTypeTagCategory category)
		{
			propertyType = category;
		}

		private static void SetCategory(DocumentTagCategory category)
		{
			document = category;
		}

		private static void SetCategory(OriginTagCategory category)
		{
			origin = category;
		}

		private static void SetCategory(CorporateTagCategory category)
		{
			corporate = category;
		}

		private static void SetCategory(LegalTagCategory category)
		{
			legal = category;
		}
	}
}
