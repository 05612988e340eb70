/// <summary>
/// Abstract formatter that formats strings under FormatSettings and produces a string for a
/// conversion between two ColorSpace3 values.
/// </summary>
internal abstract class ValueFormatter
{
	public abstract string Format(string value, FormatSettings settings);

	public abstract string FormatConversion(ColorSpace3 source, ColorSpace3 target, bool exact);
}
