/*
 * Evaluate starts from a default key and replaces it in one of two cases. When value equals one
 * specific string, it uses a property text read from the target's context. When value, wrapped in
 * a delimiter on both ends, is found in the known-names list, it uses value itself.
 */
using System;

internal sealed class FontNameResolver : ModelBase
{
	public FontNameResolver(string value, ReportElement target)
	{
		this.knownNames = StringDecoder2.GetString(1580633405);
		this.value = value;
		this.target = target;
		this.key = StringDecoder2.GetString(1580722351);
		this.isActive = true;
		this.isEnabled = false;
	}

	public override void Evaluate()
	{
		this.computedValue = this.key;
		if (this.value.Equals(StringDecoder2.GetString(1580722336)))
		{
			this.computedValue = MarkupLoader.GetPropertyText(this.target.context, StringDecoder2.GetString(1580716886));
			return;
		}
		if (UtilityHelpers.Contains(this.knownNames, StringDecoder2.GetString(1580709144) + this.value + StringDecoder2.GetString(1580709144), true))
		{
			this.computedValue = this.value;
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	private string knownNames;
}
