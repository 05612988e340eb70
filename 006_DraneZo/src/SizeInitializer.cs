/// <summary>
/// Copies the context palette's count and colors into the existing state palette, or installs a new
/// ColorPalette3 built from them when none exists.
/// </summary>
internal sealed class SizeInitializer : GuardedOperation
{
	protected override void Execute()
	{
		ColorPalette2 palette = GetContext() as ColorPalette2;
		if (GetState().bcri().gqyy() != null)
		{
			GetState().bcri().gqyy().SetColors(palette.GetCount(), palette.GetColors());
			return;
		}
		GetState().bcri().gqyz(new ColorPalette3(palette.GetCount(), palette.GetColors()));
	}
}
