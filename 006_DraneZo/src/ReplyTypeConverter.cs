/*
 * Maps ReplyType to a key string and to a label string, and parses either back. Undefined maps to
 * null, and any other unlisted enum value throws NotSupportedException.
 */
using System;
using DraneZo.Annotations;

internal sealed class ReplyTypeConverter
{
	public static string GetReplyTypeKey(ReplyType replyType)
	{
		return replyType switch
		{
			ReplyType.Undefined => null, 
			ReplyType.Reply => StringTable5.Lookup(-844714477), 
			ReplyType.Group => StringTable5.Lookup(-844180493), 
			_ => throw new NotSupportedException(StringTable5.Lookup(-844188936)), 
		};
	}

	public static string GetReplyTypeLabel(ReplyType replyType)
	{
		return replyType switch
		{
			ReplyType.Undefined => null, 
			ReplyType.Reply => StringTable5.Lookup(-844180601), 
			ReplyType.Group => StringTable5.Lookup(-844180597), 
			_ => throw new NotSupportedException(StringTable5.Lookup(-844188936)), 
		};
	}

	public static ReplyType ParseReplyType(string text)
	{
		// Accepts either the key or the label form, using the same lookups as the two methods
		// above, so both outputs round-trip. Null or any other text gives Undefined.
		if (text == StringTable5.Lookup(-844714477) || text == StringTable5.Lookup(-844180601))
		{
			return ReplyType.Reply;
		}
		if (text == StringTable5.Lookup(-844180493) || text == StringTable5.Lookup(-844180597))
		{
			return ReplyType.Group;
		}
		return ReplyType.Undefined;
	}
}
