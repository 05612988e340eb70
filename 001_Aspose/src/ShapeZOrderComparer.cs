/*
 * Orders shapes by ascending ZOrderPosition for non-generic sorting; null sorts before any shape,
 * two nulls are equal, and a non-null argument that is not a Shape throws InvalidCastException.
 */
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Runtime.CompilerServices;

/// <summary>
/// 形状顺序比较类
/// </summary>
internal sealed class ShapeZOrderComparer : IComparer
{
    #region IComparer Members

    int IComparer.Compare(object x, object y)
    {
        if (x == null && y == null)
            return 0;
        else if (x == null)
            return -1;

        else if (y == null)
            return 1;

        Shape _x = (Shape)x;
        Shape _y = (Shape)y;

        return _x.ZOrderPosition.CompareTo(_y.ZOrderPosition);
    }
    #endregion
}
