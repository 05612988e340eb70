/*
 * Cloneable shape that exposes its parent and can be resized and restyled.
 */
using System;

internal interface ICloneableShape : ICloneable {
    ICloneableShape GetParent();
    void Resize(double width, double height);
    void SetStyle(cyy value);
}
