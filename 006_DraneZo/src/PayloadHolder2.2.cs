/// <summary>
/// Mutable holder for one byte array, which stays null until assigned.
/// </summary>
internal sealed class PayloadHolder2
{
	public byte[] Payload;
}
