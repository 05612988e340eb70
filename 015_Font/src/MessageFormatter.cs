/// <summary>
/// Pairs an unsigned tag with a text string. The CreateFormatted overloads run string.Format on a
/// format string, or on another instance's text used as a template, keeping the tag.
/// </summary>
internal sealed class MessageFormatter
{
	private uint m_tag;
	private string m_text;

	public MessageFormatter(uint tag, string text)
	{
		m_tag = tag;
		m_text = text;
	}

	public uint GetTag()
	{
		return m_tag;
	}

	public string GetText()
	{
		return m_text;
	}

	public static MessageFormatter CreateFormatted(uint tag, string format, object[] args)
	{
		return new MessageFormatter(tag, string.Format(format, args));
	}

	public static MessageFormatter CreateFormatted(MessageFormatter template, object[] args)
	{
		return new MessageFormatter(template.GetTag(), string.Format(template.GetText(), args));
	}
}
