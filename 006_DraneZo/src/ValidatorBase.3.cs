/// <summary>
/// Subclasses decide whether an IConfigSource is valid by returning a bool.
/// </summary>
internal abstract class ValidatorBase : ValidatorRoot
{
    public abstract bool Validate(IConfigSource source);
}
