/// <summary>
/// String helper that formats text with trim and escape flags and applies changes to mutable text.
/// It reads characters, glyph info and positions by index, and many of these lookups take an
/// original flag.
/// </summary>
internal interface ITextFormatter3 : IStringHelper
{
	ecf GetContext();
	void Reset();
	string Format(string text, bool trim, bool escape);
	void Apply(IMutableText text, bool force);
	char GetChar(int index, bool original);
	/// <summary>
	/// info is passed by ref, so the callee can fill in the caller's ugl value.
	/// </summary>
	void GetGlyphInfo(int index, bool original, ref ugl info);
	ynj[] GetPositions(IMutableText text);
	ynj[] GetPositions(IMutableText text, bool original);
	ynj GetPosition(int index);
	ynj GetPosition(int index, bool original);
}
