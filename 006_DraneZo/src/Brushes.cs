/// <summary>
/// Provides four shared, read-only brush colours, each constructed once from a resolved name.
/// </summary>
internal sealed class Brushes
{
	internal static class BrushPresets
	{
		public static readonly BrushColor Primary = new BrushColor(StringResolver.biuy(-1440757288));

		public static readonly BrushColor Accent = new BrushColor(StringResolver.biuy(-1440867788));

		public static readonly BrushColor Muted = new BrushColor(StringResolver.biuy(-1440867821));

		public static readonly BrushColor Background = new BrushColor(StringResolver.biuy(-1440867825));
	}
}
