internal sealed partial class KindRegistry2 : ChainBase, IColorScheme, ConfigItemBase, IDescribable
{
	public sealed partial class Kind : XmlElementRule
	{
		/// <summary>
		/// Built once during type initialization from a string-table entry; First, Second and Third
		/// each use a different key.
		/// </summary>
		public static readonly KindRegistry2.Kind First = new KindRegistry2.Kind(StringTable5.Lookup(-844216438));

		public static readonly KindRegistry2.Kind Second = new KindRegistry2.Kind(StringTable5.Lookup(-844216407));

		public static readonly KindRegistry2.Kind Third = new KindRegistry2.Kind(StringTable5.Lookup(-844218279));
	}
}
