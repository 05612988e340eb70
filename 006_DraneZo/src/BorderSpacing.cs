/// <summary>
/// Builds its renderer from bavg elements 2, 3, 0 and 1, in that order.
/// </summary>
internal sealed class BorderSpacing : FloatSignature
{
	protected override PathPoint CreateRenderer()
	{
		return new kgs(this.bavg[2], this.bavg[3], this.bavg[0], this.bavg[1]);
	}
}
