/// <summary>
/// Shape builder contract: Clear, text from a char array with two int arrays, and arcs, polygons,
/// pies, rectangles, ellipses, rounded rectangles and chords. Every Add method ends in a bool flag,
/// and the arc, pie and chord methods take a rectangle and two points. SetFont takes an mqc, and
/// IsEmpty reports whether anything has been added.
/// </summary>
internal interface IPathBuilder
{
    void Clear();
    void AddText(char[] p0, int[] p1, int[] p2, bool p3);
    void AddArc(System.Drawing.RectangleF p0, System.Drawing.PointF p1, System.Drawing.PointF p2, bool p3);
    void AddPolygon(float[] p0, bool p1);
    void AddPie(System.Drawing.RectangleF p0, System.Drawing.PointF p1, System.Drawing.PointF p2, bool p3);
    void AddRectangle(System.Drawing.RectangleF p0, bool p1);
    void AddEllipse(System.Drawing.RectangleF p0, bool p1);
    void AddRoundedRectangle(System.Drawing.RectangleF p0, float p1, float p2, bool p3);
    void AddChord(System.Drawing.RectangleF p0, System.Drawing.PointF p1, System.Drawing.PointF p2, bool p3);
    void SetFont(mqc p0);
    bool IsEmpty();
}
