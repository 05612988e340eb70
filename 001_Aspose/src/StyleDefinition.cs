/// <summary>
/// Holds a set of named display and file settings as fields visible to the assembly, with no
/// behavior of its own. Nothing in the class reads or checks them, so callers set and read each
/// field directly, and every field starts at its type's default except Scale, which starts at 1.0.
/// </summary>
internal sealed class StyleDefinition
{
	internal string Name;

	internal string Title;

	internal string ContentsFile;

	internal string IndexFile;

	internal string HomePage;

	internal string JumpUrl;

	internal string DefaultTopic;

	internal string JumpText;

	internal bool HasBackColor;

	internal System.Drawing.Color BackColor;

	internal bool HasForeColor;

	internal System.Drawing.Color ForeColor;

	internal string FontName;

	internal string FontStyle;

	internal string SecondJumpUrl;

	internal string SecondJumpText;

	internal System.Drawing.Color HighlightColor;

	internal bool UseHighlight;

	internal double Scale = 1.0;

	internal string WindowPosition;

	internal string NavigationWidth;

	internal string ButtonFlags;

	internal string ExtendedStyle;

	internal string Ident;

	internal string Style;

	internal string Tabs;

	internal string InitialTab;

	internal string NotificationId;

	internal bool Maximized;

	internal string HeaderText;

	internal string FooterText;

	internal string Language;

	internal System.Drawing.Color TextColor;

	internal string Version;
}
