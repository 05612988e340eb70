/*
 * Disposable scene element that exposes first and last dimension flags and the coordinates X1, Y1,
 * X2 and Y2.
 */
using System;

internal interface IStyleCollection : IProxyLink, ISceneElement, System.IDisposable
{
    DimensionFlags GetFirstStyle();

    DimensionFlags GetLastStyle();

    Coordinate2 GetX1();

    Coordinate2 GetY1();

    Coordinate2 GetX2();

    Coordinate2 GetY2();

}
