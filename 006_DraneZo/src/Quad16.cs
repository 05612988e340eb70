/// <summary>
/// Value type of sixteen int fields, 64 bytes in all. Assigning a Quad16 copies all sixteen values.
/// </summary>
internal struct Quad16
{
	public int Value01;

	public int Value02;

	public int Value03;

	public int Value04;

	public int Value05;

	public int Value06;

	public int Value07;

	public int Value08;

	public int Value09;

	public int Value10;

	public int Value11;

	public int Value12;

	public int Value13;

	public int Value14;

	public int Value15;

	public int Value16;
}
