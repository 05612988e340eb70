/// <summary>
/// Requires subclasses to supply primary, secondary and full names and a resolved check.
/// </summary>
internal abstract class ResourceNameBase {
    public abstract string GetPrimaryName();
    public abstract string GetSecondaryName();
    public abstract string GetFullName();
    public abstract bool IsResolved();
}
