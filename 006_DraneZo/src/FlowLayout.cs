/*
 * Stacks drawing items one after another by keeping a running offset. Each added item is placed at
 * y plus the offset plus a value from its normalized metrics, receives x through SetOpacity, and
 * then moves the offset forward by another metric. The five doubles are reached through getter and
 * setter pairs whose names do not match the fields they touch, so follow the field mapping rather
 * than the names.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FlowLayout : IPenSettings
{
    private double offset;
    private double height;
    private double width;
    private double x;
    private double y;
    private List<IDrawingState> items = new List<IDrawingState>();

    public FlowLayout()
    {
    }

    /// <summary>
    /// The first item added is always made invisible. Later items are visible only when their
    /// RedPlusGreen value plus the offset so far exceeds height, so the order of calls affects
    /// visibility.
    /// </summary>
    public void __n9dd8b0edbb35bb047aafd082(IDrawingState item, IMetricCalculator calculator)
    {
        IPoint3Source metrics = calculator.Normalize(item.__n04c781004f4bacea286daacf());
        item.SetScale(y + offset + metrics.__n35e40b7213b4a923384ebbe8());
        item.SetOpacity(GetSizeX());
        if (items.Count == 0)
        {
            item.SetVisible(false);
        }
        else
        {
            item.SetVisible(metrics.RedPlusGreen() + offset > height);
        }
        offset += metrics.__nece59742d877d59970b2b33c();
        items.Add(item);
    }

    public void SetOriginX(double value)
    {
        // Before any item has been added, this offset change is dropped, whereas SetOriginY always
        // applies.
        if (items.Count == 0)
        {
            return;
        }
        offset += value;
    }

    public void SetOriginY(double value)
    {
        offset += value;
    }

    public void SetClip(IDrawingState item)
    {
        items.Remove(item);
    }

    public RectangleF GetBounds()
    {
        // Maps the fields x, y, width and height onto X, Y, Width and Height. SetBounds writes
        // them back to the same fields, so a round trip keeps the values to float precision.
        return new RectangleF((float)GetSizeX(), (float)GetSizeY(), (float)GetOriginY(), (float)GetOriginX());
    }

    public void SetBounds(RectangleF bounds)
    {
        SetScaleY(bounds.X);
        SetScale(bounds.Y);
        SetScaleX(bounds.Width);
        SetSizeX(bounds.Height);
    }

    public double GetOriginX()
    {
        return height;
    }

    public void SetSizeX(double value)
    {
        height = value;
    }

    public double GetOriginY()
    {
        return width;
    }

    public void SetScaleX(double value)
    {
        width = value;
    }

    public double GetSizeX()
    {
        return x;
    }

    public void SetScaleY(double value)
    {
        x = value;
    }

    public double GetSizeY()
    {
        return y;
    }

    public void SetScale(double value)
    {
        y = value;
    }

    public double GetScale()
    {
        return offset;
    }
}
