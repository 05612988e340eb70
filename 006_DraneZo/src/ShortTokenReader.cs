/// <summary>
/// Maps the Int16 codes 23, 31 and 32 to a gsn built from the value's single with 2, 14 or 15; any
/// other code throws through swh.euvt.
/// </summary>
internal abstract class ShortTokenReader : aahj
{
	public override CssValue2 ReadToken(INumericValue value, CssEngine engine)
	{
		short num = value.GetInt16();
		short num2 = num;
		if (num2 != 23)
		{
			switch (num2)
			{
				case 31:
					return new gsn(value.GetSingle(), 14);
				case 32:
					return new gsn(value.GetSingle(), 15);
			}
		}
		else
		{
			return new gsn(value.GetSingle(), 2);
		}
		throw swh.euvt(value.GetInt16());
	}
}
