/// <summary>
/// Value type holding sixteen public, mutable integer slots named R0 through R15.
/// </summary>
internal struct ColorTable {
	public int R0;
	public int R1;
	public int R2;
	public int R3;
	public int R4;
	public int R5;
	public int R6;
	public int R7;
	public int R8;
	public int R9;
	public int R10;
	public int R11;
	public int R12;
	public int R13;
	public int R14;
	public int R15;
}
