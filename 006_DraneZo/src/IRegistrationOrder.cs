/// <summary>
/// Places a TService registration relative to another registered type, replacing it, or at the top
/// or bottom.
/// </summary>
internal interface IRegistrationOrder<TService>
{
	void InsteadOf<TRegistrationType>() where TRegistrationType : TService;
	void Before<TRegistrationType>() where TRegistrationType : TService;
	void After<TRegistrationType>() where TRegistrationType : TService;
	void OnTop();
	void OnBottom();
}
