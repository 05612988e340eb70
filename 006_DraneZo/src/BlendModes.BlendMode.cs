internal sealed partial class BlendModes : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable
{
	public sealed partial class BlendMode : AttributedEntry
	{
		/// <summary>
		/// These are shared instances created once at type initialisation. Normal's resolver key is
		/// also used by several other style types.
		/// </summary>
		public static BlendMode Multiply = new BlendMode(StringResolver.biuy(-1442512361));

		public static BlendMode Normal = new BlendMode(StringResolver.biuy(-1442502631));
	}
}
