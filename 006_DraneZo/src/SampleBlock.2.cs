/// <summary>
/// Mutable record of eight int sample values, Sample1 through Sample8.
/// </summary>
internal sealed class SampleBlock
{
	public int Sample1;

	public int Sample2;

	public int Sample3;

	public int Sample4;

	public int Sample5;

	public int Sample6;

	public int Sample7;

	public int Sample8;
}
