/*
 * HasBounds lets callers test for bounds before they call GetBounds for a RectangleF.
 */
using System.Drawing;

internal interface IRectangleSource
{
    bool HasBounds();

    RectangleF GetBounds();
}
