/// <summary>
/// Supplies three read-only brush colours named Header, Body and Footer, each built once from a
/// resolved name.
/// </summary>
internal sealed class Themes
{
	internal static class ThemeColors
	{
		public static readonly BrushColor Header = new BrushColor(StringResolver.biuy(-1440867712));

		public static readonly BrushColor Body = new BrushColor(StringResolver.biuy(-1440867588));

		public static readonly BrushColor Footer = new BrushColor(StringResolver.biuy(-1440867624));
	}
}
