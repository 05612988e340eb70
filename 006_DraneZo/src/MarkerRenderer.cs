/*
 * Paints a path element and places its start, mid and end markers. Each fill or stroke step
 * depends on whether the surface yields a fill or stroke pattern and whether the session is in
 * Clip context. RenderMarkers groups the path segments into subpaths, and each Draw*Marker method
 * picks a point and an orientation angle. DrawMarker then translates and rotates the graphics
 * state around the marker's children inside a save/restore pair. Angles follow segment directions
 * in degrees; a zero-length segment borrows the angle of a neighbouring segment. Bounds are
 * computed on first request and cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

internal abstract class MarkerRenderer<TElement> : RendererBase3<TElement> where TElement : SvgPathElement2
{
	/// <summary>
	/// Filled by the first GetBounds call and returned unchanged on every later call.
	/// </summary>
	private System.Nullable<System.Drawing.RectangleF> cachedBounds;

	private void ApplyFillState(IResourceSession session)
	{
		session.Source().GetState().StartPoint(this.GetOwner().GetSurface().SetFillPattern(session));
	}

	private void ApplyStrokeState(IResourceSession session)
	{
		session.Source().GetState().Width((float)this.GetOwner().GetSurface().GetHighlightColor().GetValue(TagKind.Option14));
		session.Source().GetState().Border(this.GetOwner().GetSurface().GetClipPath());
		session.Source().GetState().Height(this.GetOwner().GetSurface().GetOpacity());
		session.Source().GetState().BlendMode(this.GetOwner().GetSurface().GetBlendMode());
		session.Source().GetState().Opacity((float)this.GetOwner().GetSurface().GetBackdropColor().GetValue(TagKind.Option14));
		// A dash array whose entries are all within 0.001 of zero is passed as null, like having
		// no dash array. For example, {0, 0.0005} becomes null, while {3, 0} is kept.
		session.Source().GetState().Weights((this.GetOwner().GetSurface().GetDashArray() != null && Array.TrueForAll<float>(this.GetOwner().GetSurface().GetDashArray(), delegate(float value)
		{
			return Math.Abs(value) < 0.001;
		})) ? null : this.GetOwner().GetSurface().GetDashArray());
		session.Source().GetState().EndPoint(this.GetOwner().GetSurface().SetStrokePattern(session));
	}

	/// <summary>
	/// Stroke state needs a stroke pattern and a non-Clip context. Fill state is applied when a
	/// fill pattern exists or whenever the context is Clip, so clipping always gets fill state and
	/// never stroke state.
	/// </summary>
	protected override void UpdateStyle(IResourceSession session)
	{
		if (this.GetOwner().GetSurface().SetStrokePattern(session) != null && session.Context() != OrientKind.Clip)
		{
			this.ApplyStrokeState(session);
		}
		if (this.GetOwner().GetSurface().SetFillPattern(session) != null || session.Context() == OrientKind.Clip)
		{
			this.ApplyFillState(session);
		}
	}

	protected override void AppendContent(IResourceSession session)
	{
		// Same condition as the fill state in UpdateStyle, so a fill is issued exactly when fill
		// state was set.
		if (this.GetOwner().GetSurface().SetFillPattern(session) != null || session.Context() == OrientKind.Clip)
		{
			session.Source().Fill(this.GetOwner().GetSurface().GetFillRule());
		}
	}

	protected override void ClearContent(IResourceSession session)
	{
		// Same condition as the stroke state in UpdateStyle.
		if (this.GetOwner().GetSurface().SetStrokePattern(session) != null && session.Context() != OrientKind.Clip)
		{
			session.Source().Stroke();
		}
	}

	protected override void UpdateContent(IResourceSession session)
	{
		// Chooses one paint operation. Both fill and stroke apply gives FillAndStroke. Only fill
		// applies gives Fill, which uses the GetStrokeBrush rule in Clip context and the fill rule
		// otherwise. No fill but a stroke pattern gives Stroke.
		if (this.GetOwner().GetSurface().SetFillPattern(session) != null || session.Context() == OrientKind.Clip)
		{
			if (this.GetOwner().GetSurface().SetStrokePattern(session) != null && session.Context() != OrientKind.Clip)
			{
				session.Source().FillAndStroke(this.GetOwner().GetSurface().GetFillRule());
			}
			else
			{
				session.Source().Fill(session.Context() == OrientKind.Clip ? this.GetOwner().GetSurface().GetStrokeBrush() : this.GetOwner().GetSurface().GetFillRule());
			}
		}
		else if (this.GetOwner().GetSurface().SetStrokePattern(session) != null)
		{
			session.Source().Stroke();
		}
	}

	/// <summary>
	/// The geometry is recomputed from the element on each call; subclasses may override this to
	/// supply other segments.
	/// </summary>
	protected virtual List<PathSeg> GetPathSegments()
	{
		return GeometryFactory3.CreateGeometry(this.GetElement());
	}

	internal List<Selection> BuildPathSegments(IEnumerable<PathSeg> segments)
	{
		// Groups the element's path segments into subpaths, each carrying its own segment list and
		// start and end points.
		PathBuilder14 builder = new PathBuilder14();
		builder.Begin(this.GetPathSegments());
		return builder.Build();
	}

	protected override void RenderMarkers(IResourceSession session, CancellationToken cancellationToken)
	{
		SvgMarkerElement startMarker = this.GetOwner().GetSurface().GetPatternMatrix();
		SvgMarkerElement midMarker = this.GetOwner().GetSurface().GetInverseMatrix();
		SvgMarkerElement endMarker = this.GetOwner().GetSurface().GetScaleMatrix();
		// Returns before any geometry is built when none of the three markers is set.
		if (startMarker == null && midMarker == null && endMarker == null)
		{
			return;
		}
		List<PathSeg> path;
		// The start marker uses the first subpath and the end marker uses the last, so at least
		// one non-empty subpath is required once any marker is set.
		List<Selection> subpaths = this.BuildPathSegments(path = this.GetPathSegments());
		this.DrawStartMarker(session, subpaths, startMarker, cancellationToken);
		this.DrawMidMarkers(session, subpaths, midMarker, cancellationToken);
		this.DrawEndMarker(session, subpaths, endMarker, cancellationToken);
	}

	private AnchorState GetFirstSegment(List<AnchorState> segments)
	{
		return segments[0];
	}

	/// <summary>
	/// Distance from the start point to control point 1. Every zero-length test below uses this
	/// value; for example, (0,0) to (3,4) gives 5.
	/// </summary>
	private float GetLength(AnchorState segment)
	{
		PointF point = segment.GetStart();
		float x = point.X;
		point = segment.GetControl1();
		float dx = point.X - x;
		point = segment.GetStart();
		float y = point.Y;
		point = segment.GetControl1();
		float dy = point.Y - y;
		return (float)Math.Sqrt(Math.Pow((double)dx, 2.0) + Math.Pow((double)dy, 2.0));
	}

	/// <summary>
	/// Sums the per-segment lengths. An empty list gives 0, which makes both angle methods return
	/// 0.
	/// </summary>
	private float GetLength(List<AnchorState> segments)
	{
		AnchorState current = default(AnchorState);
		float total = 0f;
		foreach (AnchorState segment in segments)
		{
			current = segment;
			total += this.GetLength(current);
		}
		return total;
	}

	/// <summary>
	/// Scans forward from the segment's last occurrence and returns the first segment of length at
	/// least 0.0001. When there is none, it returns the final segment, even if that segment is
	/// degenerate.
	/// </summary>
	private AnchorState GetNextSegment(AnchorState segment, List<AnchorState> segments)
	{
		for (int i = segments.LastIndexOf(segment) + 1; i <= segments.Count - 1; i++)
		{
			if (this.GetLength(segments[i]) >= 0.0001f)
			{
				return segments[i];
			}
		}
		return segments[segments.Count - 1];
	}

	/// <summary>
	/// Returns the direction from control point 2 to control point 1 in degrees; for example, (0,0)
	/// to (1,1) gives 45. For a zero-length segment it uses the start angle of the next
	/// non-degenerate segment instead, or its own start angle when the next one is degenerate too.
	/// </summary>
	private double GetEndAngle(AnchorState segment, List<AnchorState> segments)
	{
		double result;
		if (this.GetLength(segments) > 0.0001f)
		{
			if (this.GetLength(segment) <= 0.0001f && this.GetLength(this.GetNextSegment(segment, segments)) <= 0.0001f)
			{
				result = this.GetStartAngle(segment, segments);
			}
			else if (this.GetLength(segment) <= 0.0001f && this.GetLength(this.GetNextSegment(segment, segments)) >= 0.0001f)
			{
				result = this.GetStartAngle(this.GetNextSegment(segment, segments), segments);
			}
			else
			{
				result = Math.Atan2(segment.GetControl1().Y - segment.GetControl2().Y, (double)(segment.GetControl1().X - segment.GetControl2().X)) * 180.0 / 3.1415927410125732;
			}
		}
		else
		{
			result = 0.0;
		}
		return result;
	}

	/// <summary>
	/// Mirrors GetNextSegment: it scans backward and falls back to the first segment.
	/// </summary>
	private AnchorState GetPreviousSegment(AnchorState segment, List<AnchorState> segments)
	{
		for (int i = segments.LastIndexOf(segment) - 1; i >= 0; i--)
		{
			if (this.GetLength(segments[i]) >= 0.0001f)
			{
				return segments[i];
			}
		}
		return segments[0];
	}

	/// <summary>
	/// Returns the direction from the start point to the end point in degrees; for example, (0,0)
	/// to (0,2) gives 90. For a zero-length segment it uses the end angle of the previous
	/// non-degenerate segment, or its own end angle when that one is also degenerate.
	/// </summary>
	private double GetStartAngle(AnchorState segment, List<AnchorState> segments)
	{
		double result;
		if (this.GetLength(segments) > 0.0001f)
		{
			if (this.GetLength(segment) <= 0.0001f && this.GetLength(this.GetPreviousSegment(segment, segments)) <= 0.0001f)
			{
				result = this.GetEndAngle(segment, segments);
			}
			else if (this.GetLength(segment) <= 0.0001f && this.GetLength(this.GetPreviousSegment(segment, segments)) >= 0.0001f)
			{
				result = this.GetEndAngle(this.GetPreviousSegment(segment, segments), segments);
			}
			else
			{
				result = Math.Atan2(segment.GetEnd().Y - segment.GetStart().Y, (double)(segment.GetEnd().X - segment.GetStart().X)) * 180.0 / 3.141592653589793;
			}
		}
		else
		{
			result = 0.0;
		}
		return result;
	}

	/// <summary>
	/// A subpath with GetIsEnabled false uses the segment's own start angle at its start point and
	/// its own end angle at its end point. Every other point combines this segment's end angle with
	/// the next segment's start angle through GeometryHelpers.UnwrapAngle.
	/// </summary>
	internal double BisectAngle(PointF point, AnchorState segment, Selection subpath)
	{
		double result;
		if (!subpath.GetIsEnabled() && point == subpath.GetStartPoint())
		{
			result = this.GetStartAngle(segment, subpath.GetHits());
		}
		else if (!subpath.GetIsEnabled() && point == subpath.GetEndPoint())
		{
			result = this.GetEndAngle(segment, subpath.GetHits());
		}
		else
		{
			double nextAngle = this.GetStartAngle(this.GetNextSegment(segment, subpath.GetHits()), subpath.GetHits());
			result = GeometryHelpers.UnwrapAngle(this.GetEndAngle(segment, subpath.GetHits()), nextAngle);
		}
		return result;
	}

	private void DrawStartMarker(IResourceSession session, List<Selection> subpaths, SvgMarkerElement marker, CancellationToken cancellationToken)
	{
		if (marker == null)
		{
			return;
		}
		Selection subpath = subpaths[0];
		AnchorState segment = this.GetFirstSegment(subpath.GetHits());
		double angle = 0.0;
		// Orient type 1 takes the computed start angle and 2 takes the marker's fixed angle. Type
		// 0 adds 180 degrees to the start angle only when one attribute holds one specific value.
		// Any other type leaves the angle at 0.
		switch (marker.OrientType.AnimVal)
		{
		case 1:
			angle = this.GetStartAngle(segment, subpath.GetHits());
			break;
		case 2:
			angle = marker.OrientAngle.AnimVal.Value;
			break;
		case 0:
			if (marker.GetAttribute(StringDecoder2.GetString(1580671280)) == StringDecoder2.GetString(1580336348))
			{
				angle = 180.0 + this.GetStartAngle(segment, subpath.GetHits());
			}
			break;
		}
		this.DrawMarker(session, marker, angle, segment.GetStart(), cancellationToken);
	}

	private void DrawMidMarkers(IResourceSession session, List<Selection> subpaths, SvgMarkerElement marker, CancellationToken cancellationToken)
	{
		if (marker == null)
		{
			return;
		}
		int subpathIndex = 0;
		foreach (Selection subpath in subpaths)
		{
			// Counters are 1-based so they can be compared directly with Count to spot the last
			// subpath and its last segment.
			subpathIndex++;
			int segmentIndex = 0;
			foreach (AnchorState segment in subpath.GetHits())
			{
				segmentIndex++;
				PointF point = segment.GetControl1();
				// Only the final segment of the final subpath is skipped, since the end marker
				// goes there. Two subpaths of 3 and 2 segments therefore get 4 mid markers, each
				// at control point 1.
				if (subpathIndex != subpaths.Count || segmentIndex != subpath.GetHits().Count)
				{
					double angle = 0.0;
					// There is no case 0 here, so orient type 0 leaves mid markers unrotated.
					switch (marker.OrientType.AnimVal)
					{
					case 1:
						angle = this.BisectAngle(segment.GetControl1(), segment, subpath);
						break;
					case 2:
						angle = marker.OrientAngle.AnimVal.Value;
						break;
					}
					this.DrawMarker(session, marker, angle, point, cancellationToken);
				}
			}
		}
	}

	private void DrawEndMarker(IResourceSession session, List<Selection> subpaths, SvgMarkerElement marker, CancellationToken cancellationToken)
	{
		if (marker == null)
		{
			return;
		}
		Selection subpath = subpaths[subpaths.Count - 1];
		// The end marker sits at control point 1 of the last segment of the last subpath; only
		// orient types 1 and 2 change its angle from 0.
		AnchorState segment = subpath.GetHits()[subpath.GetHits().Count - 1];
		double angle = 0.0;
		System.UInt16 orientType = marker.OrientType.AnimVal;
		if (orientType != 1)
		{
			if (orientType == 2)
			{
				angle = marker.OrientAngle.AnimVal.Value;
			}
		}
		else
		{
			angle = this.GetEndAngle(segment, subpath.GetHits());
		}
		this.DrawMarker(session, marker, angle, segment.GetControl1(), cancellationToken);
	}

	private void DrawMarker(IResourceSession session, SvgMarkerElement marker, double angle, PointF point, CancellationToken cancellationToken)
	{
		// Save and restore bracket the translate and rotate, so one marker's transform does not
		// carry over into the next marker or the path.
		session.Source().SaveState();
		QueryExecutor executor = new QueryExecutor(ResourceScope3.Create(session.Source().GetResources(), marker.OwnerDocument));
		BoundsMeasurer children = executor.Execute(marker, new ImageElement4(this.GetOwner(), marker), cancellationToken);
		session.Source().GetState().Content().Translate(point.X, point.Y);
		// Rotation is applied after translation, so the marker's children turn about the marker
		// point.
		session.Source().GetState().Content().Rotate((float)angle);
		for (int i = 0; i < children.ChildCount(); i++)
		{
			children[i].Draw(session, cancellationToken);
		}
		session.Source().RestoreState();
	}

	protected override void AddMarkerNodes(IResourceSession session)
	{
		// Streams the freshly computed path segments into the session source through a forwarder.
		new PathSinkForwarder(session.Source()).Begin(this.GetPathSegments());
	}

	public override RectangleF GetBounds()
	{
		if (!this.cachedBounds.HasValue)
		{
			PathBoundsCalculator calculator = new PathBoundsCalculator();
			calculator.Begin(this.GetPathSegments());
			this.cachedBounds = new RectangleF?(calculator.GetBounds());
		}
		return this.cachedBounds.Value;
	}

	public override RectangleF GetStrokeBounds()
	{
		// Without a stroke pattern, or with a width value equal to 0.0, the plain bounds are
		// returned. Otherwise each side grows by half the width; width 4 inflates every side by 2.
		if (this.GetOwner().GetSurface().SetStrokePattern(null) == null || this.GetOwner().GetSurface().GetHighlightColor().GetValue(TagKind.Option15).Equals(0.0))
		{
			return this.GetBounds();
		}
		RectangleF result = this.GetBounds();
		float halfWidth = (float)this.GetOwner().GetSurface().GetHighlightColor().GetValue(TagKind.Option15) / 2f;
		result.Inflate(halfWidth, halfWidth);
		return result;
	}
}
