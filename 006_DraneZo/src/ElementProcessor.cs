/// <summary>
/// Appends one fixed string to the output; having no fields, Clone just makes a new instance.
/// </summary>
internal sealed class ElementProcessor : MarkedItem
{
	internal override void WriteTo(OutputWriter writer)
	{
		OutputWriter output = writer;
		output.Append(StringDecoder2.GetString(1579582317));
	}

	internal override ResourceBase2 Clone()
	{
		ResourceBase2 clone = new ElementProcessor();
		return clone;
	}
}
