/*
 * Abstract base for geometry segments. Each segment remembers the ShapeCollection3 that owns it,
 * which is set and read through SetOwner and GetOwner.
 */
using System.Drawing;
internal abstract class GeometrySegment {

    private ShapeCollection3 owner;

    [ConditionalWriteAttribute(true)]
    public abstract void Apply(NodeVisitor visitor);

    protected GeometrySegment() {
    }

    /// <summary>
    /// The default does nothing, so a subclass that needs point transformation must override it.
    /// </summary>
    public virtual void Apply(ref PointF start, ref PointF end, TransformMatrix matrix) {
    }

    internal ShapeCollection3 GetOwner() {
        return owner;
    }

    internal void SetOwner(ShapeCollection3 owner) {
        this.owner = owner;
    }
}
