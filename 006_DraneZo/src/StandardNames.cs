internal sealed partial class StandardNames : SharedBase, IFontSource3, IBounds, INamed2, IDescribable, IPrintable
{
	public sealed partial class StandardName : NamedValueBase
	{
		/// <summary>
		/// Four shared instances, each built from a string-table entry. The fields are public and
		/// not readonly, so code elsewhere can reassign them.
		/// </summary>
		public static StandardName Primary = new StandardName(StringTable2.GetString2(2121792518));

		public static StandardName Secondary = new StandardName(StringTable2.GetString2(2121785398));

		public static StandardName Tertiary = new StandardName(StringTable2.GetString2(2121785383));

		public static StandardName Quaternary = new StandardName(StringTable2.GetString2(2121785368));
	}
}
