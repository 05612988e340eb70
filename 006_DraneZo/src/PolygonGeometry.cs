/*
 * Holds a polygon's points as a PointF array.
 */
using System.Drawing;

internal sealed class PolygonGeometry : Pair6
{
    #region Fields
    private PointF[] points;
    #endregion

    #region Constructors
    public PolygonGeometry(PointF[] source) : base(4, 1)
    {
        // The caller's array is kept rather than copied, and GetPoints returns that same array, so
        // a change made through either one shows in both.
        points = source;
    }
    #endregion

    #region Methods
    public PointF[] GetPoints()
    {
        return points;
    }
    #endregion

    #region Static Methods
    public static PolygonGeometry FromReader(ReaderStream reader)
    {
        System.Collections.Generic.List<PointF> list = new System.Collections.Generic.List<PointF>();
        // Reads until the stream reports its end; a stream that is already finished gives a
        // polygon with no points.
        while (!reader.IsAtEnd())
        {
            list.Add(reader.CreatePointReader().bzju());
        }
        return new PolygonGeometry(list.ToArray());
    }
    #endregion
}
