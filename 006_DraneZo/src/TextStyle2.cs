internal sealed partial class TextStyle2
{
	internal string FontName = StringDecoder2.GetString(1580727311);

	internal float FontSize = 12.001f;

	internal PositionMode Position;

	internal bool Bold;

	internal bool ShowShadow;

	internal bool Underline;

	internal bool Overline;

	internal float Spacing;

	internal float Indent;

	/// <summary>
	/// Color.Empty differs from every real color, black included, so IsEmpty can tell an unset
	/// foreground from an explicit one.
	/// </summary>
	internal System.Drawing.Color Foreground = System.Drawing.Color.Empty;

	internal System.Drawing.Color Background = System.Drawing.Color.Black;

	internal bool IsHidden;

	internal bool Enabled;

	internal bool Wrapped;

	/// <summary>
	/// Null means no width was given.
	/// </summary>
	internal float? Width;

	internal float Tolerance = 0.001f;
}
