/*
 * An IObjectList of IPdfObject items that also carries left, top, right and bottom bounds as
 * doubles, each with a getter and a setter.
 */
using System.Collections;
using System.Collections.Generic;

internal interface ICurveSet : IObjectList, IPdfObject, IEnumerable<IPdfObject>, IEnumerable, INodeInfo
{
    double GetLeft();
    void SetLeft(double p0);
    double GetTop();
    void SetTop(double p0);
    double GetRight();
    void SetRight(double p0);
    double GetBottom();
    void SetBottom(double p0);
}
