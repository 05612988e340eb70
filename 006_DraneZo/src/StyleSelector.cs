/// <summary>
/// An operand parsed from a command. Its mode decides whether the current font's metrics are
/// written into the style table under the table's current key.
/// </summary>
internal sealed class StyleSelector : OperandBase2
{
	private int mode = -1;

	public StyleSelector()
	{
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844201347);
	}

	public int GetMode()
	{
		return mode;
	}

	public void SetMode(int value)
	{
		mode = value;
	}

	public override int ParseValue(string cmd)
	{
		// Parses the characters between the two-character prefix and the final character.
		mode = int.Parse(cmd.Substring(2, cmd.Length - 1 - 2));
		return 0;
	}

	public override void Apply(RenderContext2 calcContext)
	{
		FontMetrics metrics = calcContext.GetFontMetrics(calcContext.GetCurrentFontIndex());
		// Only mode 6 updates the style table. Modes 0 to 5, the initial -1 and any other value
		// return without changes, even though the metrics are already fetched.
		switch (mode)
		{
		default:
			return;
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			return;
		case 6:
			break;
		}
		calcContext.GetStyleTable().SetEntry(calcContext.GetStyleTable().GetCurrentKey(), metrics);
	}

	public override string ToString()
	{
		return ValueBase3.BaseName + StringTable5.Lookup(-844201469).Replace(StringTable5.Lookup(-844751025), mode.ToString());
	}
}
