/// <summary>
/// Exposes one payload object through a single getter.
/// </summary>
internal interface IPayloadHolder
{
	miz GetPayload();
}
