/// <summary>
/// Builds record type 1142, whose data is four zero bytes followed, when the looked-up string
/// exists, by that string written through BinaryRecordCodec.
/// </summary>
internal sealed class FileVersionRecord : RecordBase
{
	internal FileVersionRecord()
	{
		this._type = 1142;
		int num = 4;
		string value = StringTable.Get(-301095596);
		if (value != null)
		{
			num += value.Length * 2 + 4;
		}
		this._data = new byte[num];
		int num2 = 4;
		if (value != null)
		{
			num2 = BinaryRecordCodec.WriteEmptyableString(this._data, num2, value);
		}
	}
}
