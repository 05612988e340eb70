/*
 * Element placed at explicit integer x and y, which ComputeOffsetPoint returns as its offset.
 */
using System.Drawing;

internal sealed class PositionedElement : ElementBase6
{
	private int x;

	private int y;

	private StyleSpec styleSpec;

	private DocumentMetadata metrics;

	/// <summary>
	/// Caches the context's style spec and metadata and attaches itself to a tab-stop layout if one
	/// is found, all before base initialisation runs.
	/// </summary>
	public override void __n700a670e724e2ecba4553b61()
	{
		styleSpec = GetContext().echx();
		metrics = GetContext().echw();
		TabStopLayout layout = __nc2fecfb7055e3d43bbb0eba7().__nc2fecfb7055e3d43bbb0eba7() as TabStopLayout;
		if (layout != null)
		{
			layout.AttachOwner(this);
		}
		base.__n700a670e724e2ecba4553b61();
	}

	protected override Point ComputeOffsetPoint()
	{
		return new Point(x, y);
	}

	public override bool __n179268b54cefc5b5b1d6a798()
	{
		return true;
	}

	internal void SetY(int value)
	{
		y = value;
	}

	internal int GetY()
	{
		return y;
	}

	internal void SetX(int value)
	{
		x = value;
	}

	internal int GetX()
	{
		return x;
	}

	internal DocumentMetadata GetMetrics()
	{
		return metrics;
	}

	/// <summary>
	/// Needs the initialisation above to have run, since styleSpec and metrics are null until then.
	/// </summary>
	internal int ComputeSize()
	{
		return GetBounds().eahh + styleSpec.TotalKindsZeroOne(false, this) + ((ITimingValues)metrics.Title).GetSlot() + ((ITimingValues)metrics.Subtitle).GetSlot();
	}
}
