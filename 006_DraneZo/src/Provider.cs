/// <summary>
/// Exposes one xid through Source.
/// </summary>
internal interface Provider
{
	xid Source();
}
