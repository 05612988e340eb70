/// <summary>
/// Abstract mhg subclass that requires an IsActive check and a default value getter.
/// </summary>
internal abstract class StyleBase : mhg
{
    public abstract bool IsActive();
    public abstract xye GetDefaultValue();
}
