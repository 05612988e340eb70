/// <summary>
/// Gives the base a fixed decoded label and keeps the given text in its own field.
/// </summary>
internal sealed class LabeledShape2 : LabeledShape
{
	private string text;

	public LabeledShape2(SessionOptions options, float x, float y, float width, string text, int index)
		: base(options, x, y, width, StringDecoder2.GetString(1580711568), index)
	{
		this.text = null;
		this.text = text;
	}
}
