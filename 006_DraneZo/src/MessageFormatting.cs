/// <summary>
/// Holds the message formatter.
/// </summary>
internal static class MessageFormatting
{
	/// <summary>
	/// Formats messages from resource templates.
	/// </summary>
	internal static class MessageFormatter
	{
		/// <summary>
		/// Formats the message template with the given value.
		/// </summary>
		internal static string FormatMessage(string e)
		{
			// The template comes from resources, and the value fills its placeholder.
			return string.Format(StringResources.GetString(-1076376448), e);
		}

		/// <summary>
		/// Formats the detail template with the given value.
		/// </summary>
		internal static string FormatDetail(string e)
		{
			return string.Format(StringResources.GetString(-1076376399), e);
		}
	}
}
