/// <summary>
/// Sealed record of twelve public numeric fields that mix int and long, all starting at zero.
/// </summary>
internal sealed class TableHeader
{
	public int Field0;
	public long Field1;
	public int Field2;
	public int Field3;
	public long Field4;
	public long Field5;
	public int Field6;
	public int Field7;
	public int Field8;
	public long Field9;
	public int Field10;
	public long Field11;
}
