/// <summary>
/// Splits a path at length crta. Segments move from the front of the source onto a clone until the
/// next one would bring the clone's length to crta. The result is [head, rest] when any segment
/// moved, otherwise [source] alone.
/// </summary>
internal sealed class PolylineSplitter : PathSplitter
{
	public override AnnotationBase[] SplitSegments(float crta, AnnotationBase node)
	{
		System.Collections.Generic.List<AnnotationBase> list = new System.Collections.Generic.List<AnnotationBase>();
		ShapeBuilder source = (ShapeBuilder)node;
		ShapeBuilder head = (ShapeBuilder)source.Clone();
		bool flag = false;
		// A clone already at or past crta takes no segments.
		if (head.GetLength() < crta)
		{
			while (source.GetCount() > 0)
			{
				AnnotationBase segment = source.GetSegment(0);
				System.Drawing.PointF pointF = segment.GetStartPoint();
				head.AddSegment(segment);
				if (head.GetLength() >= crta)
				{
					head.RemoveSegment(head.GetCount() - 1);
					// The start point saved before AddSegment is restored, because this segment
					// stays in source as its first segment.
					segment.SetStartPoint(pointF);
					break;
				}
				source.RemoveSegment(0);
				flag = true;
			}
		}
		if (flag)
		{
			list.Add(head);
		}
		list.Add(source);
		return list.ToArray();
	}
}
