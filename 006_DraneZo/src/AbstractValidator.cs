/// <summary>
/// Base for validators; its one abstract check takes a SessionConfig and returns a bool.
/// </summary>
internal abstract class AbstractValidator
{
	public abstract bool Validate(SessionConfig config);
}
