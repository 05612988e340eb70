/// <summary>
/// Plain holder of ten integer fields, named only by position, with no behaviour.
/// </summary>
internal sealed class DeviceCapsInfo
{
	public int Field1;

	public int Field2;

	public int Field3;

	public int Field4;

	public int Field5;

	public int Field6;

	public int Field7;

	public int Field8;

	public int Field9;

	public int Field10;
}
