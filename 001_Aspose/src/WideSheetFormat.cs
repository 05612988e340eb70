/// <summary>
/// Fixes the DoubledSizeBase arguments at 701, 13, 32, 32, 32.
/// </summary>
internal sealed class WideSheetFormat : DoubledSizeBase
{
	internal WideSheetFormat() : base(701, 13, 32, 32, 32)
	{
	}
}
