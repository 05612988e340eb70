/// <summary>
/// Accepts registration entries.
/// </summary>
internal interface IRegistrationSink
{
	void Register(RegistrationEntry entry);
}
