/// <summary>
/// Builds an 8-byte record of type 1167 holding the integer in bytes 4–7.
/// </summary>
internal sealed class IntMessage : RecordBase {
	internal IntMessage(int value) {
		RecordType = 1167;
		Data = new byte[8];
		System.Array.Copy(System.BitConverter.GetBytes(value), 0, Data, 4, 4);
	}
}
