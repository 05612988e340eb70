/// <summary>
/// Exposes one color-match option as a dynamic member under a single value-type code and leaves
/// every other code to the base class. The constructor fills the option with a default whose
/// optional int is empty.
/// </summary>
internal sealed class ResultHolder2 : DynamicMemberBase
{
	public ColorMatchOption Payload;

	public ResultHolder2()
	{
		InitializePayload(this);
	}

	protected static void InitializePayload(ResultHolder2 a)
	{
		a.Payload = new ColorMatchOption(StringDecoder2.GetString(1579423394), default(OptionalValue<int>));
	}

	public override object SetValue(string name, int valueType, object value, bool useConstText)
	{
		if (valueType == 1569317187)
		{
			// The cast throws if the value is not a ColorMatchOption.
			Payload = (ColorMatchOption)value;
			return value;
		}

		return base.SetValue(name, valueType, value, useConstText);
	}

	public override object GetFlags(string name, int valueType, bool useConstText, bool generatePdf, bool realValue)
	{
		if (valueType == 1569317187)
		{
			return Payload;
		}

		return base.GetFlags(name, valueType, useConstText, generatePdf, realValue);
	}

	public override void SetHandler(DynamicArray<string> list)
	{
		// Adds this member's entry to the list before the base class appends its own entries.
		list.Add(StringDecoder2.GetString(1580723133));
		base.SetHandler(list);
	}
}
