/*
 * Holds an index, a point array and a label. Read fills a record from a stream in a fixed order:
 * the index, then the point count, then that many points, then a label string, each length read
 * through a new reader.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class PolygonRecord : Pair6 {
    private int index;
    private PointF[] points;
    private string label;

    public int GetIndex() {
        return index;
    }

    public void SetIndex(int pos) {
        index = pos;
    }


    public PointF[] GetPoints() {
      return points;
    }

    public void SetPoints(PointF[] fstops) {
      points = fstops;
    }


    public string GetLabel()
    {
      return label;
    }

    public void SetLabel(string encstring)
    {
      label = encstring;
    }


    public static PolygonRecord Read(ReaderStream token) {
        PolygonRecord b = new PolygonRecord();
        b.SetIndex(token.CreateLengthReader().fhsp());
        int count = token.CreateLengthReader().fhsp();
        // A negative count is rejected; a count of zero still gives an empty, non-null point
        // array.
        if (count < 0)
            throw new InvalidDataException();
        List<PointF> points = new List<PointF>();
        for (int i = 0; i < count; i ++ ) {
            points.Add(token.CreatePointReader().bzju());
        }
        b.SetPoints(points.ToArray());
        b.SetLabel(token.ReadString());
        return b;
    }
}
