/// <summary>
/// Contract that places a registration instead of, before or after another of type T, or at the top
/// or bottom.
/// </summary>
internal interface IRegistrationPlacement<T>
{
	void InsteadOf<TRegistrationType>() where TRegistrationType : T;

	void Before<TRegistrationType>() where TRegistrationType : T;

	void After<TRegistrationType>() where TRegistrationType : T;

	void OnTop();

	void OnBottom();
}
