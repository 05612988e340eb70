/// <summary>
/// Path shape made of coordinates and typed points that can be read one point at a time or as
/// segments, turned into GDI+ GraphicsPath objects, measured for bounds and segment lengths, and
/// moved or offset.
/// </summary>
internal interface IPathShape
{
	System.Drawing.PointF GetOrigin();

	/// <summary>
	/// Returns the coordinates as a single float array rather than as PointF values.
	/// </summary>
	float[] GetCoordinates();

	wni GetPoint(int pointIndex);

	System.Drawing.Drawing2D.GraphicsPath CreatePath(int closedLinesNum);

	System.Drawing.RectangleF GetBounds();

	System.Drawing.RectangleF GetExtendedBounds();

	System.Drawing.Drawing2D.GraphicsPath ToGraphicsPath();

	System.Drawing.PointF GetStartPoint();

	System.Drawing.PointF GetEndPoint();

	void MoveTo(System.Drawing.PointF point);

	/// <summary>
	/// The relative flag is passed with dx and dy to select how the offset is applied.
	/// </summary>
	void Offset(float dx, float dy, bool relative);

	bool IsClosed(int startIndex);

	wcw GetSegments();

	float GetSegmentLength(int segmentNum);

	System.Drawing.Drawing2D.GraphicsPath CreateOffsetPath(int add_x, int add_y);

	int GetPointType(int pointIndex);

	int GetPointCount();

	int GetRepeatedIndex(int index, int repetitions);
}
