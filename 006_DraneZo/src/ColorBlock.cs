/// <summary>
/// Groups eight public mutable int fields, R0 through R7, in one reference object.
/// </summary>
internal sealed class ColorBlock
{
	public int R0;

	public int R1;

	public int R2;

	public int R3;

	public int R4;

	public int R5;

	public int R6;

	public int R7;
}
