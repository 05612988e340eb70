/// <summary>
/// Holds an integer code read from one character of a setting string. Codes 0, 2 and 4 become pitch
/// values applied to a graphics context, and ToString writes the code back out under its key.
/// </summary>
internal sealed class FrameRateSetting : NumberFormatterBase
{
	private int code;

	public override string GetKey()
	{
		return "xyn";
	}

	public int GetCode()
	{
		return code;
	}

	public void SetCode(int newCode)
	{
		code = newCode;
	}

	public override int Parse(string text)
	{
		// Only the third character is read, so the code is a single digit, and text shorter than
		// three characters makes Substring throw.
		string s = text.Substring(2, 1);
		code = int.Parse(s, NumberFormatterBase.ParseFormat);
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		// Any other code leaves the context unchanged; code 0 keeps the default 10, code 2 gives
		// 16.66 and code 4 gives 12.
		if (code == 0 || code == 2 || code == 4)
		{
			float num = 10f;
			if (code == 2)
			{
				num = 16.66f;
			}
			else if (code == 4)
			{
				num = 12f;
			}
			bool flag = context.IsEnabled();
			context.GetFontState().SetPitch(num, flag);
			context.SetAntiAlias(flag);
		}
	}

	public override string ToString()
	{
		string text = FormatNumber(code, NumberFormatterBase.TwoDigitFormat);
		return NumberFormatterBase.DefaultLabel + "xyn{0}".Replace("{0}", text);
	}
}
