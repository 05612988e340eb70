/// <summary>
/// Holds an optional x/y position that is parsed from text, written back to text and applied to a
/// graphics context. Parse fills both coordinates and marks the object enabled. Accept then sets
/// that position, or resets the position when nothing was parsed. ToString writes the coordinates
/// only while enabled.
/// </summary>
internal sealed class CoordinatePair3 : NumberFormatterBase
{
	private float x = -32769f;

	private float y = -32769f;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196516);
	}

	public float GetX()
	{
		return this.x;
	}

	public void SetX(float value)
	{
		this.x = value;
	}

	public float GetY()
	{
		return this.y;
	}

	public void SetY(float value)
	{
		this.y = value;
	}

	public override int Parse(string text)
	{
		// Text of two characters or fewer leaves the object disabled and the coordinates
		// unchanged. Longer text has its first two characters skipped before the x and y tokens
		// are read in invariant format.
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			this.x = float.Parse(tokenizer.NextToken(), NumberFormatterBase.InvariantFormat);
			this.y = float.Parse(tokenizer.NextToken(), NumberFormatterBase.InvariantFormat);
			this.IsEnabled = true;
		}
		// Returns 0 whether or not coordinates were read.
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		if (!this.IsEnabled)
		{
			context.GetGraphics().ResetPosition();
			return;
		}
		context.GetGraphics().SetPosition(this.x, this.y);
	}

	public override string ToString()
	{
		global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder(StringDecoder2.GetString(1581196516));
		if (this.IsEnabled)
		{
			stringBuilder.Append(this.FormatNumber(this.x, null));
			stringBuilder.Append(',');
			stringBuilder.Append(this.FormatNumber(this.y, null));
		}
		// The ';' is appended even when disabled, so a disabled instance prints the key prefix
		// followed directly by ';'.
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
