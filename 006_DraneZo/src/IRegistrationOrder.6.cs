/// <summary>
/// Generic interface that places a registration relative to another, or at the top or the bottom.
/// </summary>
internal interface IRegistrationOrder<T>
{
	/// <summary>
	/// Each type argument must derive from or implement T.
	/// </summary>
	void InsteadOf<TRegistrationType>() where TRegistrationType : T;

	void Before<TRegistrationType>() where TRegistrationType : T;

	void After<TRegistrationType>() where TRegistrationType : T;

	void OnTop();

	void OnBottom();
}
