/// <summary>
/// Contract that puts a registration in place of another whose type derives from T.
/// </summary>
internal interface IOverrideRegistration<T>
{
	void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}
