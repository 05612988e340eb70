/// <summary>
/// Resolving sets the value to the name, except for one special name: that case keeps the fixed key
/// as the value and replaces the name with an attribute read from the target element's context.
/// </summary>
internal sealed class ResourceValue : ModelBase
{
	public ResourceValue(string name, ReportElement element)
	{
		this.name = name;
		target = element;
		isActive = true;
		key = StringDecoder2.GetString(1580722351);
	}

	public override void Resolve()
	{
		value = key;
		if (name.Equals(StringDecoder2.GetString(1580722336)))
		{
			name = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580693772));
			return;
		}
		value = name;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
