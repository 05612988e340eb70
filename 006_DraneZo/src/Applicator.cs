/// <summary>
/// Abstract base whose subclasses apply themselves to an ApplyTarget, guided by a boolean flag.
/// </summary>
internal abstract class Applicator {
    internal abstract void Apply(ApplyTarget target, bool flag);
}
