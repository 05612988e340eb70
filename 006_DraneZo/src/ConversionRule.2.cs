/// <summary>
/// Turns a value into text, using doubleValue only when objectValue is the roz.emmg sentinel. It
/// then strips a leading marker, trims 8-character text by two, and repeats each piece of
/// 3-character text. Finally it prefixes a fixed string, parses the result and returns bwla.
/// </summary>
internal sealed class ConversionRule : csm
{
	public static ConversionRule Instance = new ConversionRule();

	public override double Convert(double doubleValue, object objectValue)
	{
		string text = ((objectValue == roz.emmg) ? roz.emnc((object)doubleValue) : roz.emnc(objectValue));
		if (ksp.cxgd(text, 0) == StringTable.amnu(-293220629))
		{
			text = ksp.cxgi(text, 1);
		}
		if (text.Length == 8)
		{
			text = ksp.cxgi(text, 2);
		}
		if (text.Length == 3)
		{
			string text2 = ksp.cxgd(text, 0);
			string text3 = ksp.cxgd(text, 1);
			string text4 = ksp.cxgd(text, 2);
			text = roz.emng(roz.emng(roz.emng(roz.emng(roz.emng(text2, text2), text3), text3), text4), text4);
		}
		return jcz.cqfd(roz.emng(StringTable.amnu(-293501446), text)).bwla;
	}
}
