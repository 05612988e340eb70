/// <summary>
/// Mutable token holding a kind, text, nullable index, flag and label, each exposed through a
/// get/set pair. CreateWithIndex makes a Text token with the given text, index and flag, and
/// CreateFromText makes a Comment token with text only. Neither factory sets the label, so it stays
/// null, and CreateFromText leaves the index null and the flag false.
/// </summary>
internal sealed class ObjectDescriptor
{
	private ObjectKind kind;
	private string text;
	private int? index;
	private bool flag;
	private string label;

	public ObjectKind GetKind()
	{
		return kind;
	}

	public void SetKind(ObjectKind value)
	{
		kind = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public int? GetIndex()
	{
		return index;
	}

	public void SetIndex(int? value)
	{
		index = value;
	}

	public bool GetFlag()
	{
		return flag;
	}

	public void SetFlag(bool value)
	{
		flag = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public static ObjectDescriptor CreateWithIndex(string buffer, int? indexValue, bool flagValue)
	{
		ObjectDescriptor token = new ObjectDescriptor();
		token.SetKind(ObjectKind.Text);

		string s = buffer;
		token.SetText(s);

		int? index_value = indexValue;
		token.SetIndex(index_value);

		bool flag_value = flagValue;
		token.SetFlag(flag_value);

		return token;
	}

	public static ObjectDescriptor CreateFromText(string innertext)
	{
		ObjectDescriptor descriptor = new ObjectDescriptor();
		descriptor.SetKind(ObjectKind.Comment);
		descriptor.SetText(innertext);
		return descriptor;
	}
}
