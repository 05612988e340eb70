/*
 * Checks one item of a ValidationTarget subtype and returns whether it passes.
 */
#pragma warning disable CS1591
internal interface IValidator<T> where T : ValidationTarget
{
	bool Validate(T item);
}
#pragma warning restore CS1591
