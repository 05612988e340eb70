/// <summary>
/// Exposes PageOffset and NestingLevel as retry and frame counts. After the base preparation runs,
/// it resets a negative cgly offset to zero unless cgly's count is exactly 9.
/// </summary>
internal sealed class ConstrainedComponent : RegionPropertyList, IMetricsSource
{
	public int GetRetryCount()
	{
		return PageOffset();
	}

	public int GetFrameCount()
	{
		return NestingLevel();
	}

	public override void Prepare(ChainedScope scope)
	{
		base.Prepare(scope);
		if (PageRecord.cgly.Count() != 9 && ((INumericValue2)PageRecord.cgly).Offset() < 0)
		{
			PageRecord.cgly.SetOffset(0);
		}
	}
}
