/// <summary>
/// Wraps a string as a DimensionBase of the Text unit. Clone copies the text, the hash is 391 plus
/// the text's hash, and equality needs the same unit and equal text.
/// </summary>
internal sealed class TextKey : DimensionBase
{
	private string text;

	public TextKey(string text)
		: base(UnitKind.Text)
	{
		this.text = text;
	}

	internal string GetText()
	{
		return text;
	}

	internal void SetText(string value)
	{
		text = value;
	}

	public override DimensionBase Clone()
	{
		return new TextKey(text);
	}

	public override int ComputeHash()
	{
		return 391 + text.GetHashCode();
	}

	public override bool Equals(DimensionBase other)
	{
		if (other == null)
		{
			return false;
		}
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (GetUnit() != other.GetUnit())
		{
			return false;
		}
		TextKey textKey = (TextKey)(object)other;
		return text == textKey.text;
	}
}
