/// <summary>
/// Resolves FillColor from a stored value string and a target element. One decoded keyword sets
/// Transparent. A second keyword reads the target's attribute named by the subclass's
/// GetColorPrefix, parsing it only when it is non-empty. Otherwise the value is parsed only if it
/// is a color literal, and in every other case FillColor keeps its previous value.
/// </summary>
internal abstract class ColorSpecifier : ModelBase
{
	public System.Drawing.Color FillColor;
	public ColorSpecifier(string value, ReportElement element)
	{
		eqwd = value;
		target = element;
		isActive = false;
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		if (eqwd.Equals(StringDecoder2.GetString(1580718173)))
		{
			FillColor = System.Drawing.Color.Transparent;
			return;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			string attributeValue = MarkupLoader.GetAttributeValue(target.frpd, GetColorPrefix());
			if (UtilityHelpers.HasLength(attributeValue))
			{
				FillColor = UnitParser.ParseColor(GetColorPrefix(), attributeValue, target.Context.RootNode);
			}
		}
		else
		{
			if (ColorValue7.IsColorLiteral(eqwd))
			{
				FillColor = UnitParser.ParseColor(GetColorPrefix(), eqwd, target.Context.RootNode);
			}
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	protected abstract string GetColorPrefix();
}
