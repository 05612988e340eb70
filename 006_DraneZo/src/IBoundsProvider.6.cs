/*
 * Reports bounds as aarb minimum and maximum values, four qwc corners and four int edges.
 */
using System.Resources;
using DraneZo;

internal interface IBoundsProvider
{
    aarb GetMinBounds();
    aarb GetMaxBounds();
    qwc GetTopLeft();
    qwc GetTopRight();
    qwc GetBottomLeft();
    qwc GetBottomRight();
    int GetLeft();
    int GetTop();
    int GetRight();
    int GetBottom();
}
