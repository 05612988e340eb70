/// <summary>
/// Places a registration of a TService type instead of, before or after another registered type
/// constrained to TService, or at the top or bottom.
/// </summary>
internal interface IInsertionPolicy<TService>

{
	void InsteadOf<TRegistrationType>() where TRegistrationType : TService;

	void Before<TRegistrationType>() where TRegistrationType : TService;

	void After<TRegistrationType>() where TRegistrationType : TService;

	void OnTop();

	void OnBottom();

}
