/// <summary>
/// Sets the page selection when processing a PDF file.
/// </summary>
internal sealed class ValueItem : NumberFormatterBase
{
	// The page number
	private int value;

	/// <summary>
	/// Gets the key of this item.
	/// </summary>
	/// <returns>the key</returns>
	public override string GetKey()
	{
		return "Page";
	}

	/// <summary>
	/// Gets the page number.
	/// </summary>
	/// <returns>the page number</returns>
	public int Value()
	{
		return value;
	}

	/// <summary>
	/// Sets the page number.
	/// </summary>
	/// <param name="value">the page number</param>
	public void Value(int value)
	{
		this.value = value;
	}

	/// <summary>
	/// Reads the page number from the given text.
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public override int Parse(string name)
	{
		// Drops the first two characters and the last one, e.g. "/P12)" gives "12"; shorter text
		// or a non-number makes Parse throw.
		value = int.Parse(name.Substring(2, (name.Length - 1) - 2));
		// Always returns 0, whatever page value was read.
		return 0;
	}

	/// <summary>
	/// Write value to resulting document
	/// </summary>
	/// <param name="context"></param>
	public override void Accept(IGraphicsContext3 context)
	{
		// Values outside 0..32767 are not written at all, so a negative page number leaves nothing
		// in the output.
		if (value >= 0 && value <= 32767)
		{
			context.GetShadow().Write(value);
		}
	}

	/// <summary>
	/// Displays all important informations of a command in a simple string format.
	/// </summary>
	/// <returns></returns>
	public override string ToString()
	{
		var parOptionName = base.ToString();
		return parOptionName += ": ".Replace("{0}", value.ToString());
	}
}
