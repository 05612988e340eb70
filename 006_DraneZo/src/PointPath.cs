/*
 * A shape made of an ordered list of points and a line style, which defaults to black. It takes
 * part in visitor and renderer dispatch, and a matrix can transform its points in place. DeepCopy
 * returns an independent point list that shares the style object. ReleaseResources clears the
 * points and nulls both fields. After that, GetPoints returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable CS1591, CS0169, CS8618, CS1573, CA2209, CA1050

[Serializable]
internal sealed class PointPath : Node5, IErrorHandler, ICloneableShape
{
    private ColorValue9 lineStyle = ColorValue9.Black;

    private List<PointF> points = new List<PointF>();

    public PointPath()
    {
    }

    public PointPath(ColorValue9 style)
    {
        this.lineStyle = style;
    }

    public PointPath(PointF start, PointF end)
    {
        this.points.Add(start);
        this.points.Add(end);
    }

    public PointPath(PointF start, PointF end, ColorValue9 style) : this(start, end)
    {
        this.lineStyle = style;
    }

    /// <summary>
    /// Reads the coordinates as x,y pairs.
    /// </summary>
    public PointPath(float[] coordinates)
    {
        // Integer division drops an unpaired last value, so 5 coordinates give 2 points.
        int num = coordinates.Length / 2;
        for (int i = 0; i < num; i++)
        {
            this.points.Add(new PointF(coordinates[i * 2], coordinates[i * 2 + 1]));
        }
    }

    public PointPath(float[] coordinates, ColorValue9 style) : this(coordinates)
    {
        this.lineStyle = style;
    }

    public PointPath(PointF[] pointArray)
    {
        foreach (PointF item in pointArray)
        {
            this.points.Add(item);
        }
    }

    /// <summary>
    /// Unlike the array constructor, this one stores the caller's list itself, so later changes on
    /// either side are seen by both.
    /// </summary>
    public PointPath(List<PointF> pointList)
    {
        this.points = pointList;
    }

    public PointPath(PointF[] pointArray, ColorValue9 style) : this(pointArray)
    {
        this.lineStyle = style;
    }

    /// <summary>
    /// Returns the live list, so callers can change this path's points through it.
    /// </summary>
    public List<PointF> GetPoints()
    {
        return this.points;
    }

    public override void __n8434553e4cedd6c23429b2a2(NodeVisitor8 visitor)
    {
        visitor.VisitUby(this);
    }

    public override void __n8434553e4cedd6c23429b2a2(ElementRenderer4 renderer)
    {
        renderer.__n70f4585e04c5392dc6100d8a(this);
    }

    /// <summary>
    /// Returns this instance whatever type is asked for.
    /// </summary>
    public override Node5 GetByType(Type type)
    {
        return this;
    }

    /// <summary>
    /// The points are copied into an array and passed to matrix.ffsc. The array is then written
    /// back element by element, so changes ffsc makes to the array become the new points.
    /// </summary>
    public void __nabce061c864cc142180ba4b9(TransformMatrix4 matrix)
    {
        PointF[] array = new PointF[this.points.Count];
        for (int i = 0; i < this.points.Count; i++)
        {
            array[i] = this.points[i];
        }
        matrix.ffsc(array);
        for (int j = 0; j < array.Length; j++)
        {
            this.points[j] = array[j];
        }
    }

    public Node5 DeepCopy()
    {
        // New PointF values are made for the points, but the copy shares the same lineStyle
        // object.
        PointPath copy = new PointPath(this.lineStyle);
        for (int i = 0; i < this.points.Count; i++)
        {
            PointF pointF = this.points[i];
            copy.points.Add(new PointF(pointF.X, pointF.Y));
        }
        return copy;
    }

    public ColorValue9 GetLineStyle()
    {
        return this.lineStyle;
    }

    internal override void ReleaseResources()
    {
        // The disposed flag keeps a repeat call from doing anything. Clearing the list also
        // empties any list shared through the List constructor or GetPoints.
        if (!this.disposed)
        {
            if (this.points != null)
            {
                this.points.Clear();
            }
            this.points = null;
            this.lineStyle = null;
            base.ReleaseResources();
        }
    }
}
