/*
 * Attaches lists of scalable elements, a ShapeGroup or another container, so containers can nest
 * inside one another.
 */
using System.Collections.Generic;

internal interface IShapeContainer : ChangeRecord2
{
    void Attach(List<IScalableElement> elements);

    void Attach(ShapeGroup group);

    void Attach(IShapeContainer container);
}
