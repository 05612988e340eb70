/// <summary>
/// Mutable holder of ten public integer fields with no behaviour of its own.
/// </summary>
internal sealed class PixelBounds
{
	public int Metric01;

	public int Metric02;

	public int Metric03;

	public int Metric04;

	public int Metric05;

	public int Metric06;

	public int Metric07;

	public int Metric08;

	public int Metric09;

	public int Metric10;
}
