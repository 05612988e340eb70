/// <summary>
/// Holds a text string paired with the float array passed in as kerning.
/// </summary>
internal sealed class NamedValues2
{
	/// <summary>
	/// Ctor
	/// </summary>
	public NamedValues2(string pText, float[] kerning)
	{
		this.Text = pText;
		this.Values = kerning;
	}

	internal string Text = string.Empty;
	internal float[] Values = new float[0];
} /* end class */
