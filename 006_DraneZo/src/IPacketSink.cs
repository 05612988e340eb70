/// <summary>
/// Accepts packets one at a time through a single Write call.
/// </summary>
internal interface IPacketSink
{
	void Write(tpm packet);
}
