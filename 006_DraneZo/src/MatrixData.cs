/// <summary>
/// Value type with sixteen integer fields, Field1 to Field16, and no methods; as a struct it is
/// copied on assignment.
/// </summary>
internal struct MatrixData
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

	public int Field11;

	public int Field12;

	public int Field13;

	public int Field14;

	public int Field15;

	public int Field16;
}
