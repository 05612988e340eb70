/*
 * Supplies an empty entry list and a two-entry link list. The link list holds the separator kind,
 * passed through the description helper, and the child flag value, each under a decoded key.
 */
using System.ComponentModel;
using System.Collections.Generic;

internal sealed class MenuItemSource : IResources {
	internal enum SeparatorKind : int
	{
		[Description("normal")]
		Normal = 0,
		[Description("separator")]
		Separator = 1,
		[Description("continuationSeparator")]
		Continuation_separator = 2,
		[Description("continuationNotice")]
		Continuation_notice = 3,
		[Description("null value")]
		NullValue = 4
	}

	/// <summary>
	/// Defaults to NullValue, the member tagged "null value". BuildLinkEntries passes the current
	/// kind to ItemDescriptor2.GetDescriptionText for its first entry.
	/// </summary>
	SeparatorKind kind = SeparatorKind.NullValue;
	BoolFlagValue child;

	public MenuItemSource()
	{
	}

	public ItemDescriptor2[] BuildEntries()
	{
		return [];
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> entries = [];

		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580698809), ItemDescriptor2.GetDescriptionText<SeparatorKind>(kind)));

		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672483), child));

		return entries.ToArray();
	}
}
