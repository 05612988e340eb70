/*
 * Maps the abstract edge, size and location accessors of BoundedElement onto two rectangles: the
 * edges and size come from the fthh field, and the location and max values come from the rectangle
 * returned by fthp(). Right and bottom are always origin plus size. The four limit tests compare
 * fthh's edges with the values of fthv(), fthx(), fthz() and ftib(). The two clamp methods rewrite
 * fthh so that its edges reach those values.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

#nullable enable

internal abstract class BoundedShape : BoundedElement
{
    [SpecialName]
    protected override float GetLeft()
    {
        return fthh.X;
    }

    [SpecialName]
    protected override float GetTop()
    {
        return fthh.Y;
    }

    [SpecialName]
    protected override float GetRight()
    {
        return fthh.X + fthh.Width;
    }

    [SpecialName]
    protected override float GetBottom()
    {
        return fthh.Y + fthh.Height;
    }

    [SpecialName]
    protected override float GetLocationX()
    {
        return fthp().X;
    }

    [SpecialName]
    protected override float GetLocationY()
    {
        return fthp().Y;
    }

    [SpecialName]
    protected override float GetMaxX()
    {
        RectangleF rectangleF = fthp();
        return rectangleF.X + rectangleF.Width;
    }

    [SpecialName]
    protected override float GetMaxY()
    {
        RectangleF rectangleF = fthp();
        return rectangleF.Y + rectangleF.Height;
    }

    protected override bool IsInsideRightLimit()
    {
        if (GetLeft() >= fthz())
        {
            return GetTop() >= ftib();
        }
        return false;
    }

    protected override bool IsInsideLeftLimit()
    {
        if (GetRight() <= fthv())
        {
            return GetBottom() <= fthx();
        }
        return false;
    }

    [SpecialName]
    protected override float GetWidth()
    {
        return fthh.Width;
    }

    [SpecialName]
    protected override float GetHeight()
    {
        return fthh.Height;
    }

    protected override bool IsOutsideTopLimit()
    {
        if (fthv() >= GetLeft())
        {
            return fthx() < GetTop();
        }
        return true;
    }

    protected override bool IsPastMaxBounds()
    {
        if (fthz() <= GetRight())
        {
            return ftib() > GetBottom();
        }
        return true;
    }

    protected override void ClampToMinimum()
    {
        // Width is computed from the old X before X is overwritten, so the right edge stays where
        // it was. For example, X=10, Width=50 and fthv()=4 give Width 56 and X 4, and the right
        // edge is still 60.
        float width = fthh.Width + (fthh.X - fthv());
        float height = fthh.Height + (fthh.Y - fthx());
        fthh.Width = width;
        fthh.Height = height;
        fthh.X = fthv();
        fthh.Y = fthx();
    }

    protected override void ClampToMaximum()
    {
        // Only the far edges move. For example, X=10, Width=50 and fthz()=80 give num=20 and Width
        // 70, so the right edge lands on 80 while X stays 10.
        float num = fthz() - (fthh.X + fthh.Width);
        float num2 = ftib() - (fthh.Y + fthh.Height);
        fthh.Width += num;
        fthh.Height += num2;
    }
}
