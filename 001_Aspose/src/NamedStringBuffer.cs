/// <summary>
/// Pairs a text string with a CellColor2; CopyFrom takes both the text and the CellColor2's fields
/// from another instance.
/// </summary>
internal sealed class NamedStringBuffer
{
	internal NamedStringBuffer(string s)
	{
		this.text = s;
		this.buffer = new CellColor2(true);
	}

	internal void CopyFrom(NamedStringBuffer connectionEntity)
	{
		this.text = connectionEntity.text;
		this.buffer.CopyFields(connectionEntity.buffer);
	}

	internal string text;

	internal CellColor2 buffer;
}
