/// <summary>
/// Mutable holder of eight public int fields, each zero until it is set.
/// </summary>
internal sealed class PageMetrics
{
	public int Value1;

	public int Value2;

	public int Value3;

	public int Value4;

	public int Value5;

	public int Value6;

	public int Value7;

	public int Value8;
}
