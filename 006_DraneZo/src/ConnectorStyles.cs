internal sealed partial class ConnectorStyles : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable
{
	public sealed partial class ConnectorStyle : AttributedEntry
	{
		/// <summary>
		/// Four shared style instances, each constructed once from a resolved name. Straight uses
		/// the same resolver key as BlendMode.Normal and LineCapStyle.Default.
		/// </summary>
		public static ConnectorStyle Straight = new ConnectorStyle(StringResolver.biuy(-1442502631));

		public static ConnectorStyle Elbow = new ConnectorStyle(StringResolver.biuy(-1442483282));

		public static ConnectorStyle Curved = new ConnectorStyle(StringResolver.biuy(-1442483326));

		public static ConnectorStyle Custom = new ConnectorStyle(StringResolver.biuy(-1442483207));
	}
}
