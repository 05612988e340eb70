internal sealed partial class TagSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable
{
	public sealed partial class TagType : XmlElementRule
	{
		/// <summary>
		/// Both instances are created once, from looked-up strings, when TagType is first
		/// initialized.
		/// </summary>
		public static readonly TagType First = new TagType(StringTable5.Lookup(-844219110));
		
		public static readonly TagType Second = new TagType(StringTable5.Lookup(-844219093));
	}

}
