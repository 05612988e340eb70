/// <summary>
/// InsteadOf takes, as its type argument, a registration type that must derive from T0.
/// </summary>
internal interface IRegistrationMapper<T0> {
	// Метаданные: Методы
	void InsteadOf<TRegistrationType>() where TRegistrationType : T0;
}
