internal class TextContainer : DataBinder
{
	private string _text;

	public string GetText()
	{
		// Gives back "" in place of null, and keeps it, so callers never get null.
		if (this._text == null)
		{
			this._text = string.Empty;
		}
		return this._text;
	}

	public void SetText(string value)
	{
		this._text = value;
	}
}
