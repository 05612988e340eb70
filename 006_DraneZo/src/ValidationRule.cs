/// <summary>
/// Abstract named rule deciding whether an sjm target is valid in a bir context.
/// </summary>
internal abstract class ValidationRule
{
	public abstract string GetName();

	public abstract bool Validate(sjm target, bir context);
}
