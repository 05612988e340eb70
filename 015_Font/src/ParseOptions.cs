/// <summary>
/// Mutable settings holder with a byte array, an integer level starting at 4 and two boolean flags
/// starting false; each accessor reads or writes one field directly.
/// </summary>
internal sealed class ParseOptions
{
	private byte[] data;

	private int level = 4; // = 0x4

	private bool flagA;

	private bool flagB;

	public byte[] GetData() => this.data;

	public void SetData(byte[] value) => this.data = value;

	public int GetLevel() => this.level;

	public void SetLevel(int value) => this.level = value;

	public bool GetFlagA() => this.flagA;

	public void SetFlagA(bool value) => this.flagA = value;

	public bool GetFlagB() => this.flagB;

	public void SetFlagB(bool value) => this.flagB = value;
}
