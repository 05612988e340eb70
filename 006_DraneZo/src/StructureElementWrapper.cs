/// <summary>
/// Abstract base that keeps one MCRElement for subclasses and requires them to apply, reset, add
/// links and report applicability.
/// </summary>
internal abstract class StructureElementWrapper
{
    protected StructureElementWrapper(DraneZo.LogicalStructure.MCRElement a) { mcrElement = a; }
    protected readonly DraneZo.LogicalStructure.MCRElement mcrElement;
    internal abstract void Apply();
    internal abstract void Reset();
    internal abstract void AddLink(DraneZo.Hyperlink p0);
    internal abstract bool IsApplicable();
}
