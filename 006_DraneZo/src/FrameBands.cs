/// <summary>
/// Holds four low/high float pairs read from patch nodes 289 through 296. For each present node,
/// the value is its scale divided by 1000. Load reads the pairs in order and, when one side of a
/// pair is zero, copies the other side into it. HasSignal reports true when any of the eight values
/// is non-zero.
/// </summary>
internal sealed class FrameBands
{
	internal float Band0Low;
	internal float Band0High;
	internal float Band1Low;
	internal float Band1High;
	internal float Band2Low;
	internal float Band2High;
	internal float Band3Low;
	internal float Band3High;
	internal bool HasSignal()
	{
		if (Band0Low != 0f || Band0High != 0f || Band1Low != 0f)
		{
			return true;
		}
		if (Band1High == 0f && Band2Low == 0f && Band2High == 0f && Band3Low == 0f)
		{
			return Band3High != 0f;
		}
		return true;
	}
	private static float ReadValue(IPatchContext context, int id)
	{
		Node node = context.GetNode(id);
		if (node != null)
		{
			return (float)((IBoxMetrics)node.GetValue()).GetScale() / 1000f;
		}
		// A missing node reads as 0, which FillMissing then treats as an absent side.
		return 0f;
	}
	/// <summary>
	/// Example: first 0 and second 2.5 give both 2.5; two zeros stay zero; two non-zero values are
	/// left as they are.
	/// </summary>
	private static void FillMissing(ref float first, ref float second)
	{
		if (first == 0f)
		{
			first = second;
		}
		else if (second == 0f)
		{
			second = first;
		}
	}
	internal void Load(IPatchContext context)
	{
		Band0Low = FrameBands.ReadValue(context, 289);
		Band0High = FrameBands.ReadValue(context, 290);
		FrameBands.FillMissing(ref this.Band0Low, ref this.Band0High);
		Band1Low = FrameBands.ReadValue(context, 291);
		Band1High = FrameBands.ReadValue(context, 292);
		FrameBands.FillMissing(ref this.Band1Low, ref this.Band1High);
		Band2Low = FrameBands.ReadValue(context, 293);
		Band2High = FrameBands.ReadValue(context, 294);
		FrameBands.FillMissing(ref this.Band2Low, ref this.Band2High);
		Band3Low = FrameBands.ReadValue(context, 295);
		Band3High = FrameBands.ReadValue(context, 296);
		FrameBands.FillMissing(ref this.Band3Low, ref this.Band3High);
	}
}
