/// <summary>
/// COM-visible abstract base requiring subclasses to implement Apply on a target.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComAttributeTag((AttributeTag)1)]
internal abstract class ReferenceBase : wem {
    public abstract override void Apply(sxi target);
}
