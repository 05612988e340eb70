/// <summary>
/// Builds record 1068 from two optional strings at 2 bytes per character plus 12 fixed bytes; for
/// example, "ab" and null give 16 bytes.
/// </summary>
internal sealed class StringPairRecord2 : RecordBase
{
	internal StringPairRecord2(ConnectionSettings settings)
	{
		syh = 1068;
		int size = 8 + ((settings.bqdn == null) ? 0 : (settings.bqdn.Length * 2)) + 4 + ((settings.bqdo == null) ? 0 : (settings.bqdo.Length * 2));
		syg = new byte[size];
		int offset = 4;
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, settings.bqdn);
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, settings.bqdo);
	}
}
