/*
 * Chooses the value eqwe from three sources, with later matches winning. It starts from the fixed
 * default key. It then takes an attribute of the target's context when eqwd equals one fixed name.
 * Finally it takes eqwd itself when nameList contains it wrapped in the same delimiter on both
 * sides.
 */
using System;

internal sealed class VariableRule : ModelBase
{
	public VariableRule(string name, ReportElement element)
	{
		this.eqwd = name;
		this.target = element;
		this.isActive = false;
		this.key = StringDecoder2.GetString(1580722351);
		this.isEnabled = false;
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		this.eqwe = this.key;
		bool flag = this.eqwd.Equals(StringDecoder2.GetString(1580722336));
		if (flag)
		{
			this.eqwe = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580672840));
		}
		bool flag2 = UtilityHelpers.Contains(this.nameList, StringDecoder2.GetString(1580709144) + this.eqwd + StringDecoder2.GetString(1580709144), true);
		if (flag2)
		{
			this.eqwe = this.eqwd;
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	private string nameList = StringDecoder2.GetString(1580680044);
}
