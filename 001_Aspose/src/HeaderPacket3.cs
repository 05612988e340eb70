/// <summary>
/// Fixed record with type 35 and a constant four-byte payload.
/// </summary>
internal sealed class HeaderPacket3 : RecordBase
{
	internal HeaderPacket3()
	{
		base.syh = 35;
		syg = new byte[4] { 3, 15, 0, 0 };
	}
}
