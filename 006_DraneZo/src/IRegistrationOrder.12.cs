/// <summary>
/// Places a registration of type T relative to others: instead of, before or after a given subtype,
/// or at top or bottom.
/// </summary>
internal interface IRegistrationOrder<T>
{
	void InsteadOf<TRegistrationType>() where TRegistrationType : T;

	void Before<TRegistrationType>() where TRegistrationType : T;

	void After<TRegistrationType>() where TRegistrationType : T;

	void OnTop();

	void OnBottom();
}
