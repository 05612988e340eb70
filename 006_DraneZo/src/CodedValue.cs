/*
 * Parses an integer out of a bracketed text value and, when written, sets it as the blend mode of
 * the render context's graphics state; ToString substitutes it into a looked-up template.
 */
using System;

internal sealed class CodedValue : ValueBase3
{
	private int numericId;
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsReadOnly()
	{
		return false;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string TypeName()
	{
		return StringTable5.Lookup(-844198514);
	}
	public int GetNumericId()
	{
		return numericId;
	}
	public void SetNumericId(int value)
	{
		numericId = value;
	}
	public override int ParseValue(string value)
	{
		// Drops the first two characters and the last one, so text shorter than three characters
		// makes Substring throw and a non-numeric middle makes int.Parse throw.
		string s = value.Substring(2, value.Length - 1 - 2);
		numericId = int.Parse(s);
		return 0;
	}
	public override void WriteValue(RenderContext2 context)
	{
		IGraphicsState2 state = context.GetGraphicsState();
		state.SetBlendMode(numericId);
	}
	public override string ToString()
	{
		string result = ValueBase3.Prefix + StringTable5.Lookup(-844198508).Replace(StringTable5.Lookup(-844751025), numericId.ToString());
		return result;
	}
}
