/// <summary>
/// Abstract entity whose subclasses must supply a name.
/// </summary>
internal abstract class NamedEntity : EntityBase
{
    internal abstract string GetName();
}
