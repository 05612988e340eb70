/*
 * Abstract visitor contract whose operations are overloads named by ordinal. The First to Fourth
 * variants take a number, flags, points or another visitor, and one list form returns a list of
 * visitors. The overloads that take a visitor all return bool, and concrete subclasses supply
 * every behaviour.
 */
using System.Collections.Generic;
using GalnoRas.Comparison.Common.Exceptions;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Tables;
internal abstract class ChangeVisitor
{
    internal abstract void ApplyFirst(double value);
    internal abstract void ApplyFirst(bool value);
    internal abstract void ApplySecond(bool value);
    internal abstract void ApplyFirst(PointBase point);
    internal abstract void ApplySecond(PointBase point);
    internal abstract void ApplyThird(PointBase point);
    internal abstract void ApplyFourth(PointBase point);
    internal abstract List<ChangeVisitor> ApplyFirst(List<ChangeVisitor> visitors);
    internal abstract bool ApplyFirst(ChangeVisitor other);
    internal abstract bool ApplySecond(ChangeVisitor other);
    internal abstract bool ApplyThird(ChangeVisitor other);
    internal abstract bool ApplyFourth(ChangeVisitor other);
    protected ChangeVisitor()
    {
    }
}
