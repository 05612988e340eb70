/// <summary>
/// Binds a registration of T to the subtype given as the type argument in its place.
/// </summary>
internal interface IDependencyBinder<T>
{
	void InsteadOf<TRegistrationType>() where TRegistrationType: T;
}
