/// <summary>
/// Defines a tree of ObjectIdentifier constants, each derived from its parent by ausj with a
/// StringTable entry. Static initializers run in textual order, so a parent must be declared above
/// its children or ausj would be called on null. Six keys hang from GroupKey, and NestedKey hangs
/// from ExtensionKey.
/// </summary>
internal abstract class PathKeys
{
	protected PathKeys()
	{
	}

	public static readonly ObjectIdentifier RootKey = new ObjectIdentifier(StringTable.xjd(-301969872));

	public static readonly ObjectIdentifier SectionKey = RootKey.ausj(StringTable.xjd(-301362082));

	public static readonly ObjectIdentifier GroupKey = SectionKey.ausj(StringTable.xjd(-301362082));

	public static readonly ObjectIdentifier SubGroupKey = GroupKey.ausj(StringTable.xjd(-301362082));

	public static readonly ObjectIdentifier ItemKey = GroupKey.ausj(StringTable.xjd(-301377800));

	public static readonly ObjectIdentifier ValueKey = GroupKey.ausj(StringTable.xjd(-301262335));

	public static readonly ObjectIdentifier OptionKey = GroupKey.ausj(StringTable.xjd(-301293011));

	public static readonly ObjectIdentifier SettingKey = GroupKey.ausj(StringTable.xjd(-301075442));

	public static readonly ObjectIdentifier ExtensionKey = GroupKey.ausj(StringTable.xjd(-300957604));

	public static readonly ObjectIdentifier NestedKey = ExtensionKey.ausj(StringTable.xjd(-301362082));
}
