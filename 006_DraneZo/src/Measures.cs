internal sealed partial class Measures : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource
{
	public sealed class Measure : AttributedEntry
	{
		/// <summary>
		/// Every measure except None gets DefaultMeasure.Instance attached through cwxa in the
		/// private constructor.
		/// </summary>
		public static Measure Pixels = new Measure(StringResolver.biuy(-1442502272));

		public static Measure Points = new Measure(StringResolver.biuy(-1442502159));

		public static Measure Picas = new Measure(StringResolver.biuy(-1442502172));

		public static Measure Inches = new Measure(StringResolver.biuy(-1442502183));

		public static Measure Centimeters = new Measure(StringResolver.biuy(-1442502195));

		public static Measure Millimeters = new Measure(StringResolver.biuy(-1442502337));

		public static Measure Emus = new Measure(StringResolver.biuy(-1442502383));

		public static Measure Twips = new Measure(StringResolver.biuy(-1442502390));

		public static Measure Ems = new Measure(StringResolver.biuy(-1442502299));

		public static Measure Rems = new Measure(StringResolver.biuy(-1442502305));

		public static Measure Percent = new Measure(StringResolver.biuy(-1442507081));

		public static Measure Degrees = new Measure(StringResolver.biuy(-1442507100));

		public static Measure Radians = new Measure(StringResolver.biuy(-1442507112));

		/// <summary>
		/// Shares its resolver key with BlendMode.Normal, ConnectorStyle.Straight,
		/// LineCapStyle.Default and TextStyle.Regular. It alone is built with drawAttribute false,
		/// so it carries no DefaultMeasure attribute.
		/// </summary>
		public static Measure None = new Measure(StringResolver.biuy(-1442502631), drawAttribute: false);

		private Measure(string name, bool drawAttribute = true)
			: base(name)
		{
			if (drawAttribute)
			{
				cwxa(DefaultMeasure.Instance);
			}
		}
	}

	public sealed partial class DefaultMeasure : AttributeEntry, mab, AttributeItem, ISerializable
	{
		/// <summary>
		/// Single instance, passed to cwxa by the constructor of each attributed Measure. Measure's
		/// static fields reach it through DefaultMeasure's own type initialisation.
		/// </summary>
		public static DefaultMeasure Instance = new DefaultMeasure();
	}
}
