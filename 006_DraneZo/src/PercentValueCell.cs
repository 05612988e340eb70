/// <summary>
/// Evaluate fills funh from fung. When PathUtil.fxos accepts fung, funh comes from ybj.gfhy.
/// Otherwise, if fung matches a marker, Evaluate removes that marker, parses the rest as an integer
/// n, and stores a context value times n/100, rounded (200 with n=15 gives 30).
/// </summary>
internal sealed class PercentValueCell : HandlerBase
{
	public PercentValueCell(string source, ContentBase2 context)
	{
		fung = source;
		fune = context;
	}

	public override void ApplyContext(ContentBase2 context)
	{
	}

	public override void Evaluate()
	{
		if (PathUtil.fxos(fung))
		{
			funh = ybj.gfhy(StringTable.gsek(-702292740), fung).ToString();
			return;
		}
		if (RegexHelper.gcof(fung, StringTable.gsek(-702302052), true))
		{
			int num = System.Convert.ToInt32(fung.Replace(StringTable.gsek(-702302052), string.Empty).Trim());
			string text = PathUtil.fxnl(fune, StringTable.gsek(-702292740));
			if (RegexHelper.gcnt(text) && PathUtil.fxos(text))
			{
				funh = System.Convert.ToString(System.Math.Round(System.Convert.ToDecimal(text) * (System.Convert.ToDecimal(num) / 100m)));
			}
		}
	}
}
