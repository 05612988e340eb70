/// <summary>
/// Builds record 1030 from two optional strings: five leading bytes, whose index 4 flags which
/// strings exist (1, 2), then 4 + 2 bytes per character for each. One two-character string gives 13
/// bytes.
/// </summary>
internal sealed class TwoStringMessage : RecordBase
{
	internal TwoStringMessage(PivotItemRecord2 client_hello)
	{
		syh = 1030;
		int num = 5;
		short num2 = 0;
		if (client_hello.bqev != null)
		{
			num += 4 + client_hello.bqev.Length * 2;
			num2 = (short)(num2 | 1);
		}
		if (client_hello.bqew != null)
		{
			num += 4 + client_hello.bqew.Length * 2;
			num2 = (short)(num2 | 2);
		}
		syg = new byte[num];
		syg[4] = (byte)num2;
		int i = 5;
		if (client_hello.bqev != null)
		{
			i = BinaryRecordCodec.WriteEmptyableString(syg, i, client_hello.bqev);
		}
		if (client_hello.bqew != null)
		{
			i = BinaryRecordCodec.WriteEmptyableString(syg, i, client_hello.bqew);
		}
	}
}
