internal sealed partial class TextStyles : EntityBase, IIdentifiable, Described, ISerializable
{
	public sealed partial class TextStyle : AttributedEntry
	{
		/// <summary>
		/// Two shared styles. Regular is built from the same resolver key as BlendMode.Normal.
		/// </summary>
		public static readonly TextStyle Regular = new TextStyle(StringResolver.biuy(-1442502631));

		public static readonly TextStyle Bold = new TextStyle(StringResolver.biuy(-1442502650));
	}
}
