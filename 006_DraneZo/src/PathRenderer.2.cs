/*
 * Turns drawing calls into vector path and glyph elements and attaches them to a group tree or to
 * the host's root. Shape calls either queue a finished subpath into pendingPaths (append) or style
 * and emit it at once. Arc segments collect in pendingSegments until CloseSubpath groups them into
 * subpaths, and EndPath packs pendingPaths into one PathElement kept in the shared state. Flush
 * ends any open path, then styles and attaches the stored paths. Most entry points call
 * OnActivated first when inactive, and GetShapes clears that flag so the next call rebuilds scale,
 * transform and clip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathRenderer : ShapeTool, IDrawContext
{
	/// <summary>
	/// Graphics state from the host. Most operations fetch it again from the context before use, so
	/// they see the host's current state.
	/// </summary>
	private Form2 state;
	/// <summary>
	/// Set by OnActivated and cleared by GetShapes. Drawing calls test it to set up the group and
	/// scales lazily.
	/// </summary>
	private bool isActive;
	/// <summary>
	/// Returned by GetRenderer. DrawGlyphs resizes it to the scaled font size on each call.
	/// </summary>
	internal FontCache3 Stroke;

	public PathRenderer(RenderContext2 context, FontCache3 stroke) : base(context)
	{
		this.state = (Form2)((RenderHost)context).GetState();
		this.cursor = new TextPathBuilder(this);
		this.position = new PointF(0f, 0f);
		this.Stroke = stroke;
	}

	/// <summary>
	/// Starts a new path. It drops pending segments and subpaths, marks a path as open, and nulls
	/// the stored path list, which EndPath recreates on demand.
	/// </summary>
	public override void ClearSegments()
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		this.pendingSegments.Clear();
		this.inPath = true;
		this.hasPending = false;
		this.pendingPaths.Clear();
		this.state.SetPaths(null);
	}

	/// <summary>
	/// Splits pendingSegments into subpaths. A run of loose segments becomes one builder, and a
	/// segment that is already a PathBuilder7 ends the current run, marked closed, and is added as
	/// its own subpath. For example, [a, b, P, c] gives [a b] closed, then P, then [c], which is
	/// not marked closed here.
	/// </summary>
	public override void CloseSubpath()
	{
		// Set even when nothing is pending and the method returns early.
		this.hasPending = true;
		if (this.pendingSegments.Count < 1)
		{
			return;
		}
		PathBuilder7 builder = new PathBuilder7();
		foreach (Element4 segment in this.pendingSegments)
		{
			if (segment is PathBuilder7)
			{
				if (builder.GetCount() > 0)
				{
					builder.SetClosed(true);
					this.pendingPaths.Add(builder);
					builder = new PathBuilder7();
				}
				this.pendingPaths.Add((PathBuilder7)segment);
			}
			else
			{
				builder.Add(segment);
			}
		}
		if (builder.GetCount() > 0)
		{
			this.pendingPaths.Add(builder);
		}
		this.pendingSegments.Clear();
	}

	public override void EndPath()
	{
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		// The path is marked closed before CloseSubpath runs, so the segments still pending go
		// into this path.
		this.inPath = false;
		this.CloseSubpath();
		PathElement path = new PathElement();
		foreach (PathBuilder7 element in this.pendingPaths)
		{
			path.Add(element);
		}
		this.pendingPaths.Clear();
		// Empty paths are never stored. The state's list is created only when the first non-empty
		// path arrives.
		if (path.GetCount() > 0)
		{
			if (this.state.GetPaths() == null)
			{
				this.state.SetPaths(new List<PathElement>());
			}
			this.state.GetPaths().Add(path);
		}
	}

	public void Flush()
	{
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		// An open path is finished first, so its subpaths are part of the list drawn below.
		if (this.inPath)
		{
			this.EndPath();
		}
		// A suppressed state skips drawing, but the path finished above stays stored.
		if (this.state.IsSuppressed())
		{
			return;
		}
		foreach (PathElement path in this.state.GetPaths() ?? new List<PathElement>())
		{
			this.ApplyStyle(path);
			// A nested group keeps the path as a child. At top level the group's transform is
			// cloned onto the path, because the path goes straight to the host root and not into
			// the group.
			if (this.currentGroup.GetParent() != null)
			{
				this.currentGroup.Add(path);
				continue;
			}
			path.SetTransform(this.currentGroup.GetTransform().Clone());
			((RenderHost)this.GetContext()).Root.Add(path);
		}
		// Text that DrawGlyphs queued for clipping gets its brush and pen from the current colors
		// here, scaled by the width and height factors times the zoom.
		if (this.state.GetTextElements().Count > 0)
		{
			foreach (TextElement element in this.state.GetTextElements())
			{
				element.SetFill(BrushFactory2.CreateBrush(this.state.GetFillColor(), this.state.GetStrokeColor(), this.GetWidthFactor() * this.GetHorizontalZoom(), this.GetHeightFactor() * this.GetVerticalZoom()));
				element.SetPen(this.CreatePen(this.state.GetStrokeColor()));
			}
		}
	}

	/// <summary>
	/// Lays out text through the cursor. It places glyphs one at a time when explicit advances
	/// exist for the current direction, and otherwise lets the cursor lay out the whole run.
	/// </summary>
	public void DrawGlyphs(char[] text, int[] advancesX, int[] advancesY, bool clip)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		this.currentFont = this.GetContext().GetCurrentFont(true);
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		// A negative vertical text scale flips the sign of the horizontal scale passed to the
		// cursor.
		if (this.state.GetTextScale().Y < 0f)
		{
			this.cursor.SetHorizontalScale(-this.state.GetTextScale().X * this.state.GetGraphicsState().GetScaleX());
		}
		else
		{
			this.cursor.SetHorizontalScale(this.state.GetTextScale().X * this.state.GetGraphicsState().GetScaleX());
		}
		// Example: font size 12, text scale Y 1 and graphics scale Y 2 give 24.
		float fontSize = this.currentFont.GetSize() * this.state.GetTextScale().Y * this.state.GetGraphicsState().GetScaleY();
		this.Stroke.SetSize(fontSize, true);
		if (this.state.GetTextDirection() == TextAlignment3.Vertical)
		{
			this.cursor.SetMode(3);
		}
		else
		{
			this.cursor.SetMode(0);
		}
		FontMetrics metrics = this.currentFont.GetMetrics();
		float x = this.position.X;
		float y = this.position.Y;
		// Only the advance array for the current direction matters. Horizontal text with only
		// advancesY takes the batch path below.
		if (this.state.GetTextDirection() == TextAlignment3.Horizontal && advancesX != null || this.state.GetTextDirection() == TextAlignment3.Vertical && advancesY != null)
		{
			for (int i = 0; i < text.Length; i++)
			{
				TextItem glyph = ((TextPathBuilder)this.cursor).CreateGlyph(text[i], x, y, metrics);
				if (glyph != null)
				{
					// Each glyph's spacing is the negated sum of rotation and character spacing.
					glyph.SetSpacing(-(this.rotation + this.state.GetCharSpacing()));
					// Clip glyphs are parked in the state and styled later by Flush. Other glyphs
					// get their outline mode now and join the current group.
					if (clip)
					{
						TextElement element = glyph.BuildDrawable(this, true);
						this.state.GetTextElements().Add(element);
					}
					else
					{
						this.ApplyOutline(glyph.GetMetrics());
						TextElement element = glyph.BuildDrawable(this, true);
						this.currentGroup.Add(element);
					}
					// The cursor's spacing is set to minus the rotation only for this Advance call
					// and restored after it.
					float spacing = this.cursor.GetSpacing();
					this.cursor.SetSpacing(-this.rotation);
					PointF next = PointF.Empty;
					if (this.state.GetTextDirection() == TextAlignment3.Vertical)
					{
						// Vertical text passes y and x swapped. The step is the advance times the
						// scale, for example 600 × 0.02 = 12.
						next = this.cursor.Advance(y, x, advancesY[i] * this.scaleY, 0f);
					}
					else
					{
						next = this.cursor.Advance(x, y, advancesX[i] * this.scaleX, 0f);
					}
					x = next.X;
					y = next.Y;
					this.cursor.SetSpacing(spacing);
				}
			}
			// A null glyph is skipped without moving x or y.
			this.position.X = x;
			this.position.Y = y;
			return;
		}
		IList<TextItem> glyphs = ((TextPathBuilder)this.cursor).CreateGlyphs(text, x, y, metrics);
		float savedSpacing = this.cursor.GetSpacing();
		// The batch path uses plus the rotation, where the per-glyph path above used minus the
		// rotation.
		this.cursor.SetSpacing(this.rotation);
		if (glyphs.Count > 0)
		{
			if (clip)
			{
				foreach (TextItem glyph in glyphs)
				{
					glyph.SetSpacing(this.state.GetGraphicsState().GetRotation());
					TextElement element = glyph.BuildDrawable(this, true);
					this.state.GetTextElements().Add(element);
				}
			}
			else
			{
				foreach (TextItem glyph in glyphs)
				{
					glyph.SetSpacing(this.state.GetGraphicsState().GetRotation());
					this.ApplyOutline(glyph.GetMetrics());
					TextElement element = glyph.BuildDrawable(this, true);
					this.currentGroup.Add(element);
				}
			}
		}
		this.cursor.SetSpacing(savedSpacing);
		// Here the position comes from SyncPosition, not from the local x and y.
		this.SyncPosition();
	}

	/// <summary>
	/// Appends an elliptical arc inside bounds to the open path as curve segments. The arc is a
	/// full ellipse when start equals end.
	/// </summary>
	public void DrawImage(RectangleF bounds, PointF start, PointF end, bool clockwise)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		if (!this.inPath)
		{
			this.inPath = true;
		}
		RectangleF r = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		ArcGeometry2 arc = null;
		if (start.Equals(end))
		{
			arc = new ArcGeometry2(r);
			this.hasPending = true;
		}
		else
		{
			PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			// An endpoint at the ellipse center gives no direction to take an angle from, so it is
			// rejected.
			if (center.Equals(start) || center.Equals(end))
			{
				throw new ArgumentException(StringTable5.Lookup(-844191197));
			}
			float startAngle = LayoutMath.ComputeAngleChain(center.X, center.Y, start.X, start.Y);
			float endAngle = LayoutMath.ComputeAngleChain(center.X, center.Y, end.X, end.Y);
			// A counterclockwise arc turns both angles by 180 degrees.
			if (!clockwise)
			{
				startAngle += 180f;
				endAngle += 180f;
			}
			// Only the start angle is normalized. The sweep is the absolute difference: start −30
			// becomes 330 and end 60 gives |60 − 330| = 270.
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}
			endAngle = Math.Abs(endAngle - startAngle);
			arc = new ArcGeometry2(r, (double)startAngle, (double)endAngle);
		}
		CubicCurve[] curves = arc.GetSegments();
		foreach (CubicCurve curve in curves)
		{
			QuadShape item = new QuadShape(curve);
			this.pendingSegments.Add(item);
		}
		// The pen position moves to the arc's end point.
		this.position.X = end.X;
		this.position.Y = end.Y;
	}

	public override void AddCubicBezier(float[] points, bool relative)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		if (!this.inPath)
		{
			this.inPath = true;
		}
		// The base class works in unscaled units while this class keeps the position scaled. With
		// a position of 20 and scaleX 2, the base sees 10, and the result is multiplied back.
		this.position = new PointF(this.position.X / this.scaleX, this.position.Y / this.scaleY);
		base.AddCubicBezier(points, relative);
		this.position = new PointF(this.position.X * this.scaleX, this.position.Y * this.scaleY);
	}

	/// <summary>
	/// Adds points to the open path as a polygon. The close flag is saved and restored, so it
	/// applies only to this call, while polygonMode stays set afterwards.
	/// </summary>
	public void DrawPolygon(float[] points, bool close)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		if (!this.inPath)
		{
			this.inPath = true;
		}
		bool previous = this.closePolygon;
		this.closePolygon = close;
		this.polygonMode = true;
		this.position = new PointF(this.position.X / this.scaleX, this.position.Y / this.scaleY);
		base.AddPoints(points);
		this.position = new PointF(this.position.X * this.scaleX, this.position.Y * this.scaleY);
		this.closePolygon = previous;
	}

	/// <summary>
	/// Builds a closed shape: a full ellipse, or an arc with a straight chord from start to end.
	/// The shape is then queued into the open path or emitted at once.
	/// </summary>
	public void DrawPath(RectangleF bounds, PointF start, PointF end, bool append)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		PathBuilder7 path = new PathBuilder7();
		path.SetClosed(true);
		RectangleF r = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		if (start.Equals(end))
		{
			ArcGeometry2 ellipse = new ArcGeometry2(r);
			foreach (CubicCurve curve in ellipse.GetSegments())
			{
				path.Add(new QuadShape(curve));
			}
		}
		else
		{
			PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			if (center.Equals(start) || center.Equals(end))
			{
				throw new ArgumentException(StringTable5.Lookup(-844191197));
			}
			float startAngle = LayoutMath.ComputeAngleChain(center.X, center.Y, start.X, start.Y);
			float endAngle = LayoutMath.ComputeAngleChain(center.X, center.Y, end.X, end.Y);
			// Both angles are moved into [0, 360). When start is below end they are swapped and
			// the old end is shifted down by 360. Example: start 30 and end 90 become the arc
			// arguments 30 and −270.
			if (endAngle < 0f)
			{
				endAngle += 360f;
			}
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}
			if (startAngle < endAngle)
			{
				float swap = endAngle;
				endAngle = startAngle;
				startAngle = swap - 360f;
			}
			ArcGeometry2 arc = new ArcGeometry2(r, (double)endAngle, (double)startAngle);
			foreach (CubicCurve curve in arc.GetSegments())
			{
				path.Add(new QuadShape(curve));
			}
			float[] chord = new float[]
			{
				start.X,
				start.Y,
				end.X,
				end.Y
			};
			path.Add(new BitmapElement(chord));
		}
		// In append mode the shape joins the open path and the position moves to the top-left
		// corner of bounds. Otherwise it is drawn now as its own element.
		if (append)
		{
			if (!this.inPath)
			{
				this.inPath = true;
			}
			this.QueuePath(path);
			this.position.X = bounds.X;
			this.position.Y = bounds.Y;
			return;
		}
		this.EmitPath(path);
	}

	/// <summary>
	/// Builds a closed full ellipse inscribed in bounds, then queues it or emits it as DrawPath
	/// does.
	/// </summary>
	public void FillRectangle(RectangleF bounds, bool append)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		ArcGeometry2 ellipse = new ArcGeometry2(new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height));
		PathBuilder7 path = new PathBuilder7();
		path.SetClosed(true);
		foreach (CubicCurve curve in ellipse.GetSegments())
		{
			QuadShape item = new QuadShape(curve);
			path.Add(item);
		}
		if (append)
		{
			this.QueuePath(path);
			this.position.X = bounds.X;
			this.position.Y = bounds.Y;
			return;
		}
		this.EmitPath(path);
	}

	/// <summary>
	/// Builds a closed rectangle path from bounds, then queues it or emits it.
	/// </summary>
	public void DrawRectangle(RectangleF bounds, bool append)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		RectangleF r = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		PathBuilder7 item = PathBuilder7.FromRectangle(r);
		item.SetClosed(true);
		if (append)
		{
			this.QueuePath(item);
			this.position.X = bounds.X;
			this.position.Y = bounds.Y;
			return;
		}
		this.EmitPath(item);
	}

	/// <summary>
	/// Builds a closed rounded-rectangle outline. It has four straight edges inset by the radii,
	/// joined by four corner curves, and runs clockwise from the top edge.
	/// </summary>
	public void DrawEllipse(RectangleF bounds, float radiusX, float radiusY, bool append)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		PathBuilder7 item = new PathBuilder7();
		item.SetClosed(true);
		// Each corner's inner control points sit this fraction of the radius away from the corner
		// point. Example: x 0, width 100 and radiusX 10 give a top edge from 10 to 90, with a
		// top-right control point at x = 95.523.
		float num = 0.4477f;
		float[] top = new float[]
		{
			bounds.X + radiusX,
			bounds.Y,
			bounds.X + bounds.Width - radiusX,
			bounds.Y
		};
		item.Add(new BitmapElement(top));
		PointF[] topRight = new PointF[]
		{
			new PointF(bounds.X + bounds.Width - radiusX, bounds.Y),
			new PointF(bounds.X + bounds.Width - radiusX * num, bounds.Y),
			new PointF(bounds.X + bounds.Width, bounds.Y + radiusY * num),
			new PointF(bounds.X + bounds.Width, bounds.Y + radiusY)
		};
		item.Add(new QuadShape(topRight));
		float[] right = new float[]
		{
			bounds.X + bounds.Width,
			bounds.Y + radiusY,
			bounds.X + bounds.Width,
			bounds.Y + bounds.Height - radiusY
		};
		item.Add(new BitmapElement(right));
		PointF[] bottomRight = new PointF[]
		{
			new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height - radiusY),
			new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height - radiusY * num),
			new PointF(bounds.X + bounds.Width - radiusX * num, bounds.Y + bounds.Height),
			new PointF(bounds.X + bounds.Width - radiusX, bounds.Y + bounds.Height)
		};
		item.Add(new QuadShape(bottomRight));
		float[] bottom = new float[]
		{
			bounds.X + bounds.Width - radiusX,
			bounds.Y + bounds.Height,
			bounds.X + radiusX,
			bounds.Y + bounds.Height
		};
		item.Add(new BitmapElement(bottom));
		PointF[] bottomLeft = new PointF[]
		{
			new PointF(bounds.X + radiusX, bounds.Y + bounds.Height),
			new PointF(bounds.X + radiusX * num, bounds.Y + bounds.Height),
			new PointF(bounds.X, bounds.Y + bounds.Height - radiusY * num),
			new PointF(bounds.X, bounds.Y + bounds.Height - radiusY)
		};
		item.Add(new QuadShape(bottomLeft));
		float[] left = new float[]
		{
			bounds.X,
			bounds.Y + bounds.Height - radiusY,
			bounds.X,
			bounds.Y + radiusY
		};
		item.Add(new BitmapElement(left));
		PointF[] topLeft = new PointF[]
		{
			new PointF(bounds.X, bounds.Y + radiusY),
			new PointF(bounds.X, bounds.Y + radiusY * num),
			new PointF(bounds.X + radiusX * num, bounds.Y),
			new PointF(bounds.X + radiusX, bounds.Y)
		};
		item.Add(new QuadShape(topLeft));
		if (append)
		{
			this.QueuePath(item);
			this.position.X = bounds.X;
			this.position.Y = bounds.Y;
			return;
		}
		this.EmitPath(item);
	}

	/// <summary>
	/// Builds a wedge: a line from start to the center, the arc between the angles, then a line
	/// from the center to end. Unlike DrawPath, the builder is not marked closed.
	/// </summary>
	public void DrawCurve(RectangleF bounds, PointF start, PointF end, bool append)
	{
		if (!this.isActive)
		{
			this.OnActivated(0);
		}
		PathBuilder7 path = new PathBuilder7();
		RectangleF r = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
		if (center.Equals(start) || center.Equals(end))
		{
			throw new ArgumentException(StringTable5.Lookup(-844191197));
		}
		float startAngle = LayoutMath.ComputeAngleChain(center.X, center.Y, start.X, start.Y);
		float endAngle = LayoutMath.ComputeAngleChain(center.X, center.Y, end.X, end.Y);
		float[] toEnd = new float[]
		{
			center.X,
			center.Y,
			end.X,
			end.Y
		};
		BitmapElement closing = new BitmapElement(toEnd);
		float[] fromStart = new float[]
		{
			start.X,
			start.Y,
			center.X,
			center.Y
		};
		BitmapElement opening = new BitmapElement(fromStart);
		// Same angle normalization and swap as in DrawPath.
		if (endAngle < 0f)
		{
			endAngle += 360f;
		}
		if (startAngle < 0f)
		{
			startAngle += 360f;
		}
		if (startAngle < endAngle)
		{
			float swap = endAngle;
			endAngle = startAngle;
			startAngle = swap - 360f;
		}
		ArcGeometry2 arc = new ArcGeometry2(r, (double)endAngle, (double)startAngle);
		CubicCurve[] curves = arc.GetSegments();
		path.Add(opening);
		foreach (CubicCurve curve in curves)
		{
			QuadShape item = new QuadShape(curve);
			path.Add(item);
		}
		path.Add(closing);
		if (append)
		{
			this.QueuePath(path);
			this.position.X = bounds.X;
			this.position.Y = bounds.Y;
			return;
		}
		this.EmitPath(path);
	}

	/// <summary>
	/// Resets drawing setup. It computes the scales as viewport zoom times graphics scale (zoom 1.5
	/// and scale 2 give 3), reads the DPI and rotation, and starts a single fresh group.
	/// </summary>
	public override void OnActivated(int mode)
	{
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		this.scaleX = ((PageViewport)this.GetContext().GetViewport()).GetZoom() * this.state.GetGraphicsState().GetScaleX();
		this.scaleY = ((PageViewport)this.GetContext().GetViewport()).GetZoom() * this.state.GetGraphicsState().GetScaleY();
		this.SetResolutionX(this.GetContext().GetViewport().GetSettings().GetDpiX());
		this.SetResolutionY(this.GetContext().GetViewport().GetSettings().GetDpiY());
		this.rotation = this.state.GetGraphicsState().GetRotation();
		this.groups.Clear();
		this.currentGroup = new GroupElement2();
		TransformMatrix2 transform = new TransformMatrix2();
		// The origin is translated in scaled units and then multiplied by the scale. An origin of
		// 10 with scale 3 gives a translation of 30.
		transform.Translate(this.state.GetGraphicsState().GetOrigin().X * this.scaleX, this.state.GetGraphicsState().GetOrigin().Y * this.scaleY);
		TransformMatrix2 scale = new TransformMatrix2();
		scale.Scale(this.scaleX, this.scaleY);
		transform.Multiply(scale);
		this.currentGroup.SetTransform(transform);
		this.baseTransform = transform;
		if (this.state.GetClip() != null)
		{
			if (this.state.GetClip().GetPaths().Count > 0 || this.state.GetClip().GetRegions().Count > 0)
			{
				IList<PathElement> clipPaths = this.state.GetClip().GetPaths();
				// One clip path is used as it is. Several are merged subpath by subpath into one
				// element that is set on the group. A clip with regions but no paths leaves the
				// group without a clip path.
				if (clipPaths.Count == 1)
				{
					this.currentGroup.SetClipPath(clipPaths[0]);
				}
				else
				{
					PathElement combined = new PathElement();
					foreach (PathElement clipPath in clipPaths)
					{
						for (int num = 0; num < clipPath.GetCount(); num++)
						{
							PathBuilder7 item = (PathBuilder7)clipPath[num];
							combined.Add(item);
						}
						this.currentGroup.SetClipPath(combined);
					}
				}
			}
		}
		this.groups.Add(this.currentGroup);
		this.isActive = true;
	}

	public override IList<GroupElement2> GetShapes()
	{
		// Clears the active flag, so the next drawing call runs OnActivated again.
		this.isActive = false;
		return base.GetShapes();
	}

	public override void Rebuild(float[] points)
	{
		// Drops an empty group, then rebuilds scales, transform and clip from the current state.
		this.RemoveEmptyGroup();
		this.OnActivated(0);
	}

	public void SetClip(FontMetrics metrics)
	{
		this.ApplyOutline(metrics);
	}

	public bool HasClip()
	{
		return this.isActive;
	}

	public override ITextStyle GetRenderer()
	{
		return this.Stroke;
	}

	/// <summary>
	/// Styles a finished path from the current state. It applies a rotation transform, a brush and
	/// fill mode when a fill color exists, and a pen when a stroke color exists.
	/// </summary>
	protected internal void ApplyStyle(PathElement path)
	{
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		this.rotation = this.state.GetGraphicsState().GetRotation();
		if (this.rotation != 0)
		{
			TransformMatrix2 transform = new TransformMatrix2();
			// Replaces any transform already on the path with a rotation by minus the angle.
			transform.Rotate(-this.rotation);
			path.SetTransform(transform);
		}
		if (this.state.GetFillColor() != null)
		{
			if (this.state.GetStrokeColor() != null && this.strokeTracker != null)
			{
				this.strokeTracker.SetStrokeColor(this.state.GetStrokeColor());
			}
			path.SetFill(BrushFactory2.CreateBrush(this.state.GetFillColor(), this.state.GetStrokeColor(), this.GetWidthFactor() * this.GetHorizontalZoom(), this.GetHeightFactor() * this.GetVerticalZoom()));
			path.SetFillMode((FillMode)this.state.GetFillMode());
		}
		if (this.state.GetStrokeColor() != null)
		{
			// Pen width is the line width divided by |lineScale|. For example, 2 / |0.5| = 4.
			float num = this.state.GetLineWidth() / Math.Abs(this.lineScale);
			PenSettings pen = new PenSettings(BrushFactory2.CreateBrush(this.state.GetStrokeColor(), null, this.lineScale, this.lineOffset), num);
			pen.SetStartCap((LineCap)CodeMapper.MapQuaternary(this.state.GetLineCap()));
			// The end cap always matches the start cap.
			pen.SetEndCap(pen.GetStartCap());
			pen.SetLineJoin((LineJoin)LineBreakTables.LookupFourth(this.state.GetLineJoin()));
			pen.SetMiterLimit(this.state.GetMiterLimit());
			if (this.state.GetDashPattern() != null)
			{
				float[] pattern = this.state.GetDashPattern().ToArray(1f, 1f);
				pen.SetDashPattern(pattern);
			}
			path.SetPen(pen);
		}
	}

	/// <summary>
	/// Sets the glyph render mode from which of the fill and stroke colors are present, covering
	/// all four combinations, then sets the outline width.
	/// </summary>
	protected internal override void ApplyOutline(FontMetrics metrics)
	{
		this.state = (Form2)((RenderHost)this.GetContext()).GetState();
		metrics.SetTransformA(this.state.GetFillColor());
		metrics.SetTransformB(this.state.GetStrokeColor());
		if (this.state.GetFillColor() != null && this.state.GetStrokeColor() == null)
		{
			metrics.SetExtra(FontAttributes.Fill);
		}
		else if (this.state.GetFillColor() == null && this.state.GetStrokeColor() != null)
		{
			metrics.SetExtra(FontAttributes.Stroke);
		}
		else if (this.state.GetFillColor() != null && this.state.GetStrokeColor() != null)
		{
			metrics.SetExtra(FontAttributes.FillAndStroke);
		}
		else
		{
			metrics.SetExtra(FontAttributes.Invisible);
		}
		float num = this.state.GetLineWidth();
		if (this.state.GetWidthRatio() != 0f)
		{
			// A non-zero width ratio replaces the line width with font size times ratio. For
			// example, size 10 with ratio 0.05 gives 0.5, and dividing by |0.5| gives 1.
			num = metrics.GetSize() * this.state.GetWidthRatio();
		}
		metrics.SetSkew(num / Math.Abs(this.lineScale));
	}

	/// <summary>
	/// Adds a finished subpath to the path that EndPath will store.
	/// </summary>
	private void QueuePath(PathBuilder7 path)
	{
		this.pendingPaths.Add(path);
		this.hasPending = true;
	}

	/// <summary>
	/// Draws a shape as its own element. It first discards loose pending segments, then styles and
	/// attaches the element the same way Flush does.
	/// </summary>
	private void EmitPath(PathBuilder7 path)
	{
		this.pendingSegments.Clear();
		PathElement element = new PathElement();
		element.Add(path);
		this.ApplyStyle(element);
		if (this.currentGroup.GetParent() != null)
		{
			this.currentGroup.Add(element);
			return;
		}
		element.SetTransform(this.currentGroup.GetTransform().Clone());
		((RenderHost)this.GetContext()).Root.Add(element);
	}
}
