/// <summary>
/// Holds mutable state as plain fields behind get/set pairs: byte arrays, four byte-sized values, a
/// two-level rows array and a four-level jagged table. The constructor preallocates every array
/// except rows, which stays null until SetRows is called. Setters store the caller's reference as
/// given, so a caller that keeps an array it passed in sees later writes to it.
/// </summary>
internal sealed class CipherState {
	private byte[] block;
	private byte roundCount;
	private byte lanes;
	private byte width;
	private byte depth;
	private byte[] salt;
	private byte[] iv;
	private byte[][][][] table;
	private byte[][] rows;
	private byte[] mask;
	public CipherState() {
		// The arrays start zero-filled at fixed sizes: block 3, salt 4, iv 3 and mask 16 bytes.
		SetBlock(new byte[3]);
		SetSalt(new byte[4]);
		SetIv(new byte[3]);
		// The table is 4 × 16 × 3 × 11 bytes, 2112 in all, and each innermost array is allocated
		// separately, so no two slots share storage.
		SetTable(new byte[4][][][]);
		for (int i = 0; i < 4; i++) {
			GetTable()[i] = new byte[16][][];
			for (int j = 0; j < 16; j++) {
				GetTable()[i][j] = new byte[3][];
				for (int k = 0; k < 3; k++)
					GetTable()[i][j][k] = new byte[11];
			}
		}
		SetMask(new byte[16]);
	}
	internal byte[] GetBlock() {
		return block;
	}
	internal void SetBlock(byte[] value) {
		block = value;
	}
	internal byte GetRoundCount() {
		return roundCount;
	}
	internal void SetRoundCount(byte value) {
		roundCount = value;
	}
	internal byte GetLanes() {
		return lanes;
	}
	internal void SetLanes(byte value) {
		lanes = value;
	}
	internal byte GetWidth() {
		return width;
	}
	internal void SetWidth(byte value) {
		width = value;
	}
	internal byte GetDepth() {
		return depth;
	}
	internal void SetDepth(byte value) {
		depth = value;
	}
	internal byte[] GetSalt() {
		return salt;
	}
	internal void SetSalt(byte[] value) {
		salt = value;
	}
	internal byte[] GetIv() {
		return iv;
	}
	internal void SetIv(byte[] value) {
		iv = value;
	}
	internal byte[][][][] GetTable() {
		return table;
	}
	internal void SetTable(byte[][][][] value) {
		table = value;
	}
	internal byte[][] GetRows() {
		return rows;
	}
	internal void SetRows(byte[][] value) {
		rows = value;
	}
	internal byte[] GetMask() {
		return mask;
	}
	internal void SetMask(byte[] value) {
		mask = value;
	}
}
