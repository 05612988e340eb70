/// <summary>
/// Abstract base with no members beyond a protected empty constructor.
/// </summary>
internal abstract class ModelBase
{
    protected ModelBase() { }
}
