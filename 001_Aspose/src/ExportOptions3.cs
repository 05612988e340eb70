/// <summary>
/// Holds export settings as getter and setter method pairs that store values without checks.
/// Defaults are an empty prefix and suffix, all three flags false, precision 9 and alignment cast
/// from 255, while format keeps its type's default.
/// </summary>
internal sealed class ExportOptions3
{
	private string prefix = string.Empty;

	private string suffix = string.Empty;

	private bool isHidden;

	private bool isLocked;

	private bool isVisible;

	/// <summary>
	/// Precision(int) stores whatever value it is given, negatives included.
	/// </summary>
	private int precision = 9;

	private ego format;

	private TextEffectPreset alignment = (TextEffectPreset)255;

	internal string Prefix()
	{
		return prefix;
	}

	internal void Prefix(string value)
	{
		prefix = value;
	}

	internal string Suffix()
	{
		return suffix;
	}

	internal void Suffix(string value)
	{
		suffix = value;
	}

	internal bool IsHidden()
	{
		return isHidden;
	}

	internal void IsHidden(bool value)
	{
		isHidden = value;
	}

	internal bool IsLocked()
	{
		return isLocked;
	}

	internal void IsLocked(bool value)
	{
		isLocked = value;
	}

	internal bool IsVisible()
	{
		return isVisible;
	}

	internal void IsVisible(bool value)
	{
		isVisible = value;
	}

	internal int Precision()
	{
		return precision;
	}

	internal void Precision(int value)
	{
		precision = value;
	}

	internal ego Format()
	{
		return format;
	}

	internal void Format(ego value)
	{
		format = value;
	}

	internal TextEffectPreset Alignment()
	{
		return alignment;
	}

	internal void Alignment(TextEffectPreset value)
	{
		alignment = value;
	}
}
