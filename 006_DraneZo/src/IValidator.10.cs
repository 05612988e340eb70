/// <summary>
/// Validator constrained to reference types that exposes a value and returns a boolean verdict on
/// any given one.
/// </summary>
internal interface IValidator<T0> where T0 : class
{
	T0 GetValue();
	bool Validate(T0 p0);
}
