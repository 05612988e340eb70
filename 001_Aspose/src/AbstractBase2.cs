/// <summary>
/// Abstract base whose only member is a protected parameterless constructor, so only subclasses
/// create instances.
/// </summary>
internal abstract class AbstractBase2 {
    protected AbstractBase2() {
    }
}
