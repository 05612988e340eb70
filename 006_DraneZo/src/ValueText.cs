/// <summary>
/// Holds a length as text, taken from a formatted double or from a string that falls back to "0"
/// when invalid. It parses the text as a number within a scope, and EvaluateNumber also runs the
/// result through unit conversion.
/// </summary>
internal sealed class ValueText
{
	private readonly string _length;
	internal ValueText(double number) => this._length = Conversions.FormatDoubleOrBlankInvariant(number);
	internal ValueText(string length)
	{
		if (!StreamCopier.IsValidLength(length))
		{
			this._length = "0";
			return;
		}
		this._length = length;
	}
	internal double ParseDouble(EvalScope scope)
	{
		var l = this._length;
		var s = scope;
		var v = NumberParser2.ParseNumber(l, s);
		return v;
	}
	internal double EvaluateNumber(EvalScope scope)
	{
		return UnitConverter2.Convert(this.ParseDouble(scope));
	}
	internal string GetText()
	{
		return this._length;
	}
}
