/*
 * Declares bounds measurement, Element2 resolution to jzc, and Calc creation from a jzc.
 */
using System.Drawing;

internal interface IShapeMeasurer
{
    RectangleF MeasureBounds(txj p0);

    jzc ResolveNode(Element2 p0);

    Calc CreateResult(qpe p0, jzc p1, string p2);
}
