/// <summary>
/// Places a registration relative to another TRegistrationType derived from T, or at the top or
/// bottom.
/// </summary>
internal interface IRegistrationOrder<T>
{
	void InsteadOf<TRegistrationType>()
	where TRegistrationType: T;
	void Before<TRegistrationType>()
	where TRegistrationType: T;
	void After<TRegistrationType>()
	where TRegistrationType: T;
	void OnTop();
	void OnBottom();
}
