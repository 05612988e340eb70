internal abstract partial class LineCapStyles : EntityBase
{
	public sealed partial class LineCapStyle : AttributedEntry
	{
		/// <summary>
		/// Four shared cap styles built once from resolved names. Default reuses the resolver key
		/// of ConnectorStyle.Straight.
		/// </summary>
		public static LineCapStyle Butt = new LineCapStyle(StringResolver.biuy(-1442481490));

		public static LineCapStyle Round = new LineCapStyle(StringResolver.biuy(-1442481535));

		public static LineCapStyle Square = new LineCapStyle(StringResolver.biuy(-1442481409));

		public static LineCapStyle Default = new LineCapStyle(StringResolver.biuy(-1442502631));
	}
}
