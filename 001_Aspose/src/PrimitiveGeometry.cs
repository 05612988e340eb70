/*
 * Geometry of a preset shape identified by shapeType, which starts as NotPrimitive; IsCustom
 * always returns false.
 */
using System.Diagnostics;

using Aspose.Cells.Drawing;

internal sealed class PrimitiveGeometry : Aspose.Cells.Drawing.Geometry
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal AutoShapeType shapeType;

    internal PrimitiveGeometry()
        : base()
    {
        this.shapeType = AutoShapeType.NotPrimitive;
    }
    internal AutoShapeType ShapeType()
    {
        return this.shapeType;
    }
    internal void ShapeType(AutoShapeType value)
    {
        this.shapeType = value;
    }
    internal override bool IsCustom()
    {
        return false;
    }
    internal override void CopyFrom(Geometry source)
    {
        base.CopyFrom(source);
        // The cast means copying from any other Geometry subclass throws InvalidCastException, and
        // by then the base copy has already run.
        this.shapeType = ((PrimitiveGeometry)source).shapeType;
    }
}
