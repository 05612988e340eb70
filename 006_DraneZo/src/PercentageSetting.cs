/*
 * Turns the bound text bbrx into a result in bbry: either a percentage of the total taken from
 * bbrv, or a value looked up by name.
 */
using System;

internal sealed class PercentageSetting : BinderBase
{
	public PercentageSetting(string value, BindingContext aggregateValue)
	{
		bbrx = value;
		bbrv = aggregateValue;
		bbsa = true;
		bbsc = true;
	}

	public override void __n2b955c3167e993ffaff8f68c()
	{
		if (bbrx.Equals(StringTable.bjbg(391531780)))
		{
			bbrx = ConvertHelper.dvwp(bbrv.bnyg, StringTable.bjbg(391543713));
		}
		if (BinaryHelpers.cfkw(bbrx, StringTable.bjbg(391519107), true))
		{
			int total = ConvertHelper.dvxg(bbrv);
			if (ConvertHelper.dvwo(bbrv))
			{
				ConvertHelper.dvwa(bbrv, StringTable.bjbg(391554082), out BindingContext _);
				return;
			}
			int percent = Convert.ToInt32(bbrx.Replace(StringTable.bjbg(391519107), string.Empty).Trim());
			// Math.Round on decimal rounds halves to even: 25 percent of 10 is 2.5, giving 2.
			bbry = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(total) * (Convert.ToDecimal(percent) / 100m))));
			return;
		}
		if (ConvertHelper.dvxx(bbrx))
		{
			bbry = NameLookup.bwet(StringTable.bjbg(391543713), bbrx).ToString();
		}
	}

	/// <summary>
	/// Does nothing; all work happens in __n2b955c3167e993ffaff8f68c.
	/// </summary>
	public override void Prepare(BindingContext value)
	{
	}
}
