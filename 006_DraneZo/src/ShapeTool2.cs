/*
 * Turns shape, curve, polyline and text elements into a command list appended to Output. A drawing
 * block opens with BeginDrawing (one-time setup, transform, mode) and closes with EndDrawing, and
 * the initialized flag records whether a block is open. The transform written at each block start
 * is baseTransform combined with pendingTransform. A composite path runs HandlePointerDown, then
 * curve and polyline segments, then HandlePointerUp, then HandleEditCommit. pathOpen and
 * pathStarted carry polygon state between those calls, so segments inside an open path neither end
 * the block nor replace the pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Pcl.Vector;

internal sealed class ShapeTool2 : RenderBase
{
	/// <summary>
	/// Outer transform set by ApplyBaseTransform or ResetTransform. Its clip bounds take part in
	/// every clip window that is written.
	/// </summary>
	private IPageInfo2 baseTransform;

	/// <summary>
	/// Per-element transform from HandleTransformChanged. It is prepended to baseTransform when
	/// written and replaced by a fresh instance after a commit or reset.
	/// </summary>
	private IPageInfo2 pendingTransform;

	/// <summary>
	/// Scaling points from the last transform write. The constructor seeds them, and every
	/// WritePageTransform or WriteTextTransform overwrites them.
	/// </summary>
	private PointF startPoint;

	private PointF endPoint;

	/// <summary>
	/// True from EnsureSetup until EndDrawing; handlers call BeginDrawing whenever it is false.
	/// </summary>
	private bool initialized;

	/// <summary>
	/// Once true, EnsureSetup skips the one-time setup and initialize commands and enters with mode
	/// 0 instead of 1.
	/// </summary>
	private bool headerWritten;

	/// <summary>
	/// True between HandlePointerDown and HandleEditCommit, while polygon mode is open.
	/// </summary>
	private bool pathOpen;

	/// <summary>
	/// Set by HandlePointerDown. The next curve or polyline then writes an explicit move to its
	/// start and drops its first point, and clears this flag.
	/// </summary>
	private bool pathStarted;

	public ShapeTool2(RenderContext3 engine) : base(engine)
	{
		baseTransform = new IPageInfo2();
		pendingTransform = new IPageInfo2();
		// The left margin and origin are divided by 0.75 after unit conversion, but the right and
		// bottom extents below are not.
		float num = LayoutMath.FromDrawingUnits(engine.GetPage().GetLayout().GetMargins().GetLeft()) / 0.75f;
		float num2 = LayoutMath.FromDrawingUnits(engine.GetPage().GetLayout().GetOrigin().Y) / 0.75f;
		SizeF sizeF = engine.GetPage().GetSize();
		float num3 = LayoutMath.FromDrawingUnits(sizeF.Width - engine.GetPage().GetLayout().GetMargins().GetRight());
		float y = LayoutMath.FromDrawingUnits(engine.GetPage().GetSize().Height - engine.GetPage().GetLayout().GetMargins().GetBottom());
		startPoint = new PointF(num, y - num2);
		endPoint = new PointF(num3, num2);
	}

	public void ApplyBaseTransform(GroupElement2 drawingContainer, IPageInfo2 matrix)
	{
		// Only stores the matrix; nothing is emitted until the next transform write.
		baseTransform = matrix;
	}

	public void ResetTransform(GroupElement2 drawingContainer, IPageInfo2 matrix)
	{
		baseTransform = matrix;
		pendingTransform = new IPageInfo2();
		// An open drawing block is closed so the next handler starts a new block under the new
		// transform.
		if (initialized)
		{
			ResetState();
		}
	}

	public void HandleTransformChanged(PathElement setFillColor)
	{
		// A transform replaces the pending one outright, so any earlier translation is lost; a
		// translation is then added on top of the result.
		if (setFillColor.GetTransform() != null)
		{
			pendingTransform = new IPageInfo2(setFillColor.GetTransform());
		}
		if (setFillColor.GetTranslation() != null)
		{
			pendingTransform.Translate(GeometryUtils.ToPoint(setFillColor.GetTranslation()));
		}
		if (!initialized)
		{
			// BeginDrawing already writes the transform, so the else branch only rewrites it for a
			// block that is already open.
			BeginDrawing();
		}
		else
		{
			WriteTransform();
		}
	}

	public void HandleEditCommit(PathElement element)
	{
		// The polygon must be closed (mode 2) before the fill and edge commands that paint it.
		if (pathOpen)
		{
			WritePolygonMode(2);
			pathOpen = false;
			pathStarted = false;
		}
		if (element.GetBrush() != null)
		{
			Context.GetBrushState().SetBrush(element.GetBrush(), true);
			FillPolygonCommand fill = new FillPolygonCommand();
			fill.SetFillMode((ClipMode2)element.GetFillMode());
			fill.IsSet = true;
			Output.Add(fill);
		}
		if (element.GetPen() != null)
		{
			Context.GetPenState().SetPen(element.GetPen(), true);
			EdgePolygonCommand edge = new EdgePolygonCommand();
			Output.Add(edge);
		}
		// Brush and pen states are marked applied whether or not this element supplied them.
		Context.GetBrushState().SetApplied(true);
		Context.GetPenState().SetApplied(true);
		// The pending transform is cleared and rewritten before the block ends, so later elements
		// don't inherit this element's transform.
		pendingTransform = new IPageInfo2();
		WriteTransform();
		EndDrawing();
	}

	public void HandlePointerDown(PathBuilder7 path)
	{
		if (!initialized)
		{
			BeginDrawing();
		}
		if (!pathOpen)
		{
			// A move to the first segment's start is written only if that segment is a polyline
			// with at least one point or a curve. The move is followed by an empty FloatListValue.
			if (path.GetCount() > 0)
			{
				Element4 element = path[0];
				bool flag = true;
				PointF empty = PointF.Empty;
				if (element is BitmapElement && ((BitmapElement)element).GetPoints().Count > 0)
				{
					empty = ((BitmapElement)element).GetPoints()[0];
					flag = false;
				}
				if (element is QuadShape)
				{
					empty = ((QuadShape)element).GetShape().GetStart();
					flag = false;
				}
				if (!flag)
				{
					WriteMoveTo(empty.X, empty.Y);
					Output.Add(new FloatListValue());
				}
			}
			WritePolygonMode(0);
			pathOpen = true;
		}
		// Set on every call, even when the polygon is already open, so the next segment starts
		// with a move.
		pathStarted = true;
	}

	public void HandlePointerUp(PathBuilder7 path)
	{
		// For a path that is not closed, draws back to the start of its first segment.
		// GetPathStart throws if that segment is neither a curve nor a polyline.
		if (!path.IsClosed())
		{
			PointF pointF = GetPathStart(path);
			WriteMoveTo(pointF.X, pointF.Y);
		}
		WritePolygonMode(1);
	}

	public void HandleCurveChanged(QuadShape rectangle)
	{
		if (!initialized)
		{
			BeginDrawing();
		}
		// Only a standalone curve (no open polygon) sets its own 1-width pen from its style.
		if (!pathOpen && rectangle.GetStyle() != null)
		{
			BrushBase3 fillColor = new ContextBinding(rectangle.GetStyle());
			PenSettings setFontSize = new PenSettings(fillColor, 1f);
			Context.GetPenState().SetPen(setFontSize, true);
		}
		float[] coords = new float[8]
		{
			rectangle.GetShape().GetStart().X,
			rectangle.GetShape().GetStart().Y,
			rectangle.GetShape().GetControl1().X,
			rectangle.GetShape().GetControl1().Y,
			rectangle.GetShape().GetControl2().X,
			rectangle.GetShape().GetControl2().Y,
			rectangle.GetShape().GetEnd().X,
			rectangle.GetShape().GetEnd().Y
		};
		// The condition reduces to !pathOpen || pathStarted. In that case the start is written as
		// a move, and only the six values control1, control2 and end remain. Otherwise all eight
		// values, start included, go into the curve.
		if (!pathOpen || (pathOpen && pathStarted))
		{
			WriteMoveTo(rectangle.GetShape().GetStart().X, rectangle.GetShape().GetStart().Y);
			Output.Add(new FloatListValue());
			float[] array = coords;
			coords = new float[6];
			Array.Copy(array, 2, coords, 0, coords.Length);
			pathStarted = false;
		}
		BezierCommand curve = new BezierCommand();
		curve.SetPoints(coords);
		curve.IsSet = true;
		Output.Add(curve);
		// A standalone curve forms its own block and closes it; inside an open path,
		// HandleEditCommit closes the block.
		if (!pathOpen)
		{
			EndDrawing();
		}
	}

	public void HandlePolylineChanged(BitmapElement polygon)
	{
		if (!initialized)
		{
			BeginDrawing();
		}
		if (!pathOpen && polygon.GetColor() != null)
		{
			BrushBase3 fillColor = new ContextBinding(polygon.GetColor());
			PenSettings setFontSize = new PenSettings(fillColor, 1f);
			Context.GetPenState().SetPen(setFontSize, true);
		}
		// Points are flattened as x,y pairs: 3 points give 6 floats.
		float[] array = new float[polygon.GetPoints().Count * 2];
		int num = 0;
		for (int i = 0; i < polygon.GetPoints().Count; i++)
		{
			PointF pointF = polygon.GetPoints()[i];
			array[num++] = pointF.X;
			array[num++] = pointF.Y;
		}
		// After the move to the first point, that pair is dropped, so 3 points leave 4 floats.
		// This branch needs at least one point.
		if (!pathOpen || (pathOpen && pathStarted))
		{
			WriteMoveTo(polygon.GetPoints()[0].X, polygon.GetPoints()[0].Y);
			float[] array2 = array;
			array = new float[(polygon.GetPoints().Count - 1) * 2];
			Array.Copy(array2, 2, array, 0, array.Length);
			pathStarted = false;
		}
		FloatListValue polyline = new FloatListValue();
		polyline.SetValues(array);
		polyline.IsSet = true;
		Output.Add(polyline);
		if (!pathOpen)
		{
			EndDrawing();
		}
	}

	public void HandleTextChanged(TextElement text)
	{
		if (!initialized)
		{
			BeginDrawing();
		}
		float num = 0f;
		IPageInfo2 transform = null;
		// A rotation that is not a multiple of 90 is split. The leftover (rotation % 90) is
		// removed from the matrix by a prepended opposite rotation and kept in num to be written
		// as a direction. For example, 120 leaves 30, giving run cos 30 ≈ 0.866 and rise -sin 30 =
		// -0.5.
		if (text.GetTransform() != null)
		{
			IPageInfo2 sourceTransform = new IPageInfo2(text.GetTransform());
			if (sourceTransform.GetRotation() % 90f != 0f)
			{
				TransformMatrix2 matrix = text.GetTransform().Clone();
				matrix.Rotate(-sourceTransform.GetRotation() % 90f, MatrixOrder.Prepend);
				transform = new IPageInfo2(matrix);
				num = sourceTransform.GetRotation() % 90f;
			}
			else
			{
				transform = sourceTransform;
			}
		}
		else
		{
			transform = new IPageInfo2();
		}
		if (text.GetTranslation() != null)
		{
			transform.Translate(GeometryUtils.ToPoint(text.GetTranslation()));
		}
		// Writes the text transform and returns the combined matrix. Its scales size the font,
		// with the same sign flips for 90 and 270 that the page transform uses.
		IPageInfo2 textTransform = WriteTextTransform(transform);
		float num3 = textTransform.GetScaleX();
		float num4 = textTransform.GetScaleY();
		if (textTransform.GetRotation() == 90f)
		{
			num4 = 0f - num4;
		}
		else if (textTransform.GetRotation() == 270f)
		{
			num3 = 0f - num3;
		}
		DirectionCommand direction = null;
		if (num != 0f)
		{
			float num5 = (float)Math.Cos((double)num * Math.PI / 180.0);
			if (num == 90f || num == 270f)
			{
				num5 = 0f;
			}
			float num6 = 0f - (float)Math.Sin((double)num * Math.PI / 180.0);
			if (num == 180f)
			{
				num6 = 0f;
			}
			direction = new DirectionCommand();
			direction.SetRun(num5);
			direction.SetRise(num6);
			direction.IsSet = true;
		}
		Context.GetFontState().SelectFont(text.GetFont(), num3, num4);
		if (text.GetCharSpacing() != 0f)
		{
			// Writes the gap between the space width and the char spacing only when its magnitude
			// is between 0.1 and 1. For example, space 5 with spacing 4.5 writes 0.5, while
			// spacing 2 (gap 3) writes nothing.
			float num7 = (float)text.GetFont().GetCharWidth(' ') - text.GetCharSpacing();
			if (Math.Abs(num7) >= 0.1f && Math.Abs(num7) <= 1f)
			{
				PairedSpec spacing = new PairedSpec();
				spacing.SetFirstValue(num7);
				spacing.IsSet = true;
				Output.Add(spacing);
			}
		}
		TextFillCommand fill = new TextFillCommand();
		// Fill plus stroke gives mode 0 with the stroke color index, fill only gives mode 2, and
		// stroke only gives mode 1 with its index. With neither, no fill command is written.
		if (!text.GetFillColor().IsEmpty())
		{
			Context.GetColorState().RegisterColor(text.GetFillColor(), true);
			if (text.GetStrokeColor() != null && !text.GetStrokeColor().IsEmpty())
			{
				int n = Context.GetColorState().RegisterColor(text.GetStrokeColor(), true);
				fill.SetMode(0);
				fill.SetColorIndex(n);
			}
			else
			{
				fill.SetMode(2);
			}
			fill.IsSet = true;
		}
		else if (text.GetStrokeColor() != null && !text.GetStrokeColor().IsEmpty())
		{
			int n2 = Context.GetColorState().RegisterColor(text.GetStrokeColor(), true);
			fill.SetMode(1);
			fill.SetColorIndex(n2);
			fill.IsSet = true;
		}
		if (fill.IsSet)
		{
			Output.Add(fill);
		}
		LabelTerminator terminator = new LabelTerminator();
		IList<TextElement> list = SplitLines(text, num3, num4, num);
		int num8 = 0;
		foreach (TextElement current in list)
		{
			// Later lines use 0.125 divided by the absolute scale; the first line uses 0.125
			// directly.
			float num9 = 0.125f / Math.Abs(num3);
			float num10 = 0.125f / Math.Abs(num4);
			if (num8 == 0)
			{
				num9 = 0.125f;
				num10 = 0.125f;
			}
			// Example: font size 12 on the first line moves by -1.5 in x and by 12 × 0.125 × 0.32
			// = 0.48 less in y.
			float num11 = current.GetPosition().X - text.GetFont().GetSize() * num9;
			float num12 = current.GetPosition().Y - text.GetFont().GetSize() * num10 * 0.32f;
			FloatArrayValue2 moveBy = new FloatArrayValue2();
			moveBy.SetValues(new float[2] { num11, num12 });
			// Each line writes a relative move, optional direction, the label, a direction reset,
			// and the negated move. This leaves every line starting from the same reference point.
			Output.Add(moveBy);
			if (direction != null)
			{
				Output.Add(direction);
			}
			LabelCommand label = new LabelCommand();
			label.SetTerminator(terminator);
			label.SetText(current.GetText());
			Output.Add(label);
			if (direction != null)
			{
				Output.Add(new DirectionCommand());
			}
			FloatArrayValue2 moveBack = new FloatArrayValue2();
			moveBack.SetValues(new float[2]
			{
				0f - num11,
				0f - num12
			});
			Output.Add(moveBack);
			num8++;
		}
		// Resets fill mode, spacing and defaults after all lines.
		Output.Add(new TextFillCommand());
		Output.Add(new PairedSpec());
		Output.Add(new DefaultsCommand());
		Output.Add(new ValueBase());
	}

	private IList<TextElement> SplitLines(TextElement text, float ScaleX, float ScaleY, float angle)
	{
		List<TextElement> list = new List<TextElement>();
		float num = 0f;
		List<string> list2 = new List<string>();
		TextReader textReader = new StringReader(text.GetText());
		string text2 = null;
		num = 0f;
		list2 = new List<string>();
		try
		{
			// Empty text yields no lines, so no labels are written.
			while ((text2 = textReader.ReadLine()) != null)
			{
				list2.Add(text2);
			}
			textReader.Close();
		}
		catch (IOException)
		{
			// If reading fails, the original element is returned as the single line.
			if (list.Count == 0)
			{
				list.Add(text);
				return list;
			}
		}
		// With a negative Y scale, lines are laid out in reverse order, stepping by negative line
		// spacing and shifted by one font size.
		if (ScaleY < 0f)
		{
			list2.Reverse();
		}
		foreach (string item in list2)
		{
			// Positions are divided by 0.75, then rotated by the leftover angle from
			// HandleTextChanged.
			PointF pointF = RotatePoint(text.GetPosition().X / 0.75f, (text.GetPosition().Y + num) / 0.75f, angle);
			if (ScaleY < 0f)
			{
				pointF = RotatePoint(text.GetPosition().X / 0.75f, (text.GetPosition().Y + num + (float)text.GetFont().GetSize()) / 0.75f, angle);
			}
			SizeF size = text.GetFont().MeasureString(item);
			TextElement item2 = new TextElement(text.GetFont(), text.GetFillColor(), text.GetStrokeColor(), pointF, item, size, text.GetCharSpacing());
			list.Add(item2);
			float num2 = text.GetFont().GetLineSpacing();
			if (ScaleY < 0f)
			{
				num2 = 0f - text.GetFont().GetLineSpacing();
			}
			num += num2;
		}
		return list;
	}

	private PointF RotatePoint(float Xn, float Yn, float degrees)
	{
		// Converts to polar form (radius and atan(y/x), taken as 0 when Xn is 0) and adds the
		// degrees. sin(pi/2 - a) and cos(pi/2 - a) equal cos a and sin a. For example, (1, 0)
		// rotated 90 gives about (0, 1).
		double num = Math.Sqrt(Math.Pow(Xn, 2.0) + Math.Pow(Yn, 2.0));
		double num2 = 0.0;
		if (Xn != 0f)
		{
			num2 = Math.Atan(Yn / Xn);
		}
		double num3 = Math.PI / 2.0 - (num2 + (double)degrees * Math.PI / 180.0);
		float x = (float)(Math.Sin(num3) * num);
		float y = (float)(Math.Cos(num3) * num);
		return new PointF(x, y);
	}

	public bool NeedsRedraw(IPageInfo2 matrix, GroupElement2 state)
	{
		bool[] results = new bool[3];
		ScanElementKinds(state, results);
		RectangleF rectangleF = matrix.GetClipBounds();
		// Any clip on the matrix, any shape element in the group, or text under unequal X and Y
		// scales requires a redraw.
		if (!rectangleF.IsEmpty)
		{
			return true;
		}
		if (results[0])
		{
			return true;
		}
		if (matrix.GetScaleX() != matrix.GetScaleY() && results[1])
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Recurses into nested groups. Slot 0 marks shape elements and slot 1 marks text, while slot 2
	/// is set for every element that is not a shape. Slots are only ever set to true, so callers
	/// pass a fresh array.
	/// </summary>
	public void ScanElementKinds(GroupElement2 state, bool[] results)
	{
		for (int i = 0; i < state.GetCount(); i++)
		{
			Element4 element = state[i];
			if (element is PathElement || element is PathBuilder7 || element is BitmapElement || element is QuadShape)
			{
				results[0] = true;
				continue;
			}
			if (element is TextElement)
			{
				results[1] = true;
			}
			else if (element is GroupElement2)
			{
				ScanElementKinds((GroupElement2)element, results);
			}
			results[2] = true;
		}
	}

	public void EnsureSetup()
	{
		// The first call writes setup, enter mode 1 and initialize; later calls write only enter
		// mode 0.
		if (!headerWritten)
		{
			Output.Add(new InitialSetupCommand());
		}
		EnterVectorModeCommand enterMode = new EnterVectorModeCommand();
		enterMode.SetMode(1);
		if (headerWritten)
		{
			enterMode.SetMode(0);
		}
		enterMode.IsSet = true;
		Output.Add(enterMode);
		if (!headerWritten)
		{
			Output.Add(new InitializeCommand());
			headerWritten = true;
		}
		initialized = true;
	}

	public void ResetState()
	{
		EndDrawing();
	}

	private void WriteTransform()
	{
		WritePageTransform();
	}

	private void BeginDrawing()
	{
		// Order matters: setup, then transform, then the default mode, before any geometry.
		EnsureSetup();
		WritePageTransform();
		ModeSettingCommand mode = new ModeSettingCommand();
		mode.SetValue(ModeKind.Default);
		mode.IsSet = true;
		Output.Add(mode);
	}

	private void EndDrawing()
	{
		// Clears initialized only; pathOpen and headerWritten keep their values.
		ExitVectorModeCommand exitMode = new ExitVectorModeCommand();
		exitMode.SetMode(0);
		Output.Add(exitMode);
		initialized = false;
	}

	private void WritePageTransform()
	{
		float[] array = null;
		float num = 4.5155554f;
		float num2 = -4.5155554f;
		// pendingTransform is prepended, so it applies before baseTransform.
		Matrix matrix = baseTransform.GetMatrix().Clone();
		matrix.Multiply(pendingTransform.GetMatrix(), MatrixOrder.Prepend);
		IPageInfo2 combined = new IPageInfo2(matrix);
		float num3 = combined.GetOffsetX();
		float num4 = combined.GetOffsetY();
		float num5 = combined.GetRotation();
		float num6 = combined.GetScaleX();
		float num7 = combined.GetScaleY();
		// Rotation 90 negates the Y scale and 270 negates the X scale. Other non-multiples of 90
		// are divided by 90, so 45 becomes 0.5, which is written as 0 below.
		if (num5 == 90f)
		{
			num7 = 0f - num7;
		}
		else if (num5 == 270f)
		{
			num6 = 0f - num6;
		}
		else if (num5 % 90f != 0f)
		{
			num5 /= 90f;
		}
		float num8 = LayoutMath.FromDrawingUnits(Context.GetPage().GetLayout().GetMargins().GetLeft()) / 0.75f;
		float num9 = LayoutMath.FromDrawingUnits(Context.GetPage().GetLayout().GetOffset().Y) / 0.75f;
		SizeF sizeF = Context.GetPage().GetSize();
		float num10 = LayoutMath.FromDrawingUnits(LayoutMath.ApplyFontRatio((int)sizeF.Width - 2f * Context.GetPage().GetLayout().GetMargins().GetHorizontal()));
		float num11 = LayoutMath.FromDrawingUnits(LayoutMath.ApplyFontRatio((int)Context.GetPage().GetSize().Height - Context.GetPage().GetLayout().GetMargins().GetBottom()));
		// Offsets are scaled by ±4.5155554, with Y negated; an X offset of 10 becomes 45.155554.
		num3 *= num;
		num4 *= num2;
		ScalingPointsCommand scalingPoints = new ScalingPointsCommand();
		// The scaling points are chosen by rotation case, and 0 with a positive Y scale falls
		// through to the same points as 180.
		if (num5 == 90f)
		{
			startPoint = new PointF(num11 - (num9 - num4), num10 - num3);
			endPoint = new PointF(0f, num8);
		}
		else if ((num5 == 0f && num7 < 0f) || num5 == 180f)
		{
			startPoint = new PointF(num3 - num8, num11 - (num9 - num4));
			endPoint = new PointF(num10, 0f);
		}
		else if (num5 == 270f)
		{
			float num12 = Context.GetPage().GetLayout().GetMargins().GetExtentY() * Math.Abs(num2) - Context.GetPage().GetLayout().GetMargins().GetExtentX() * Math.Abs(num);
			startPoint = new PointF(num9 - num4 - num12, num3 - num8);
			endPoint = new PointF(0f, 0f);
		}
		else
		{
			startPoint = new PointF(num3 - num8, num11 - (num9 - num4));
			endPoint = new PointF(num10, 0f);
		}
		array = new float[4]
		{
			startPoint.X,
			startPoint.Y,
			endPoint.X,
			endPoint.Y
		};
		scalingPoints.SetValues(array);
		scalingPoints.IsSet = true;
		Output.Add(scalingPoints);
		// Rotations of 360 or more are divided by 360 before the integer cast.
		if (num5 >= 360f)
		{
			num5 /= 360f;
		}
		NumberParameter rotation = new NumberParameter();
		rotation.SetNumber((int)num5);
		rotation.IsSet = true;
		Output.Add(rotation);
		TransformSettings scale = new TransformSettings();
		scale.SetTransformMatrix(new float[4]
		{
			0f,
			num6 * num,
			0f,
			num7 * num2
		});
		scale.SetScalingType(ScalingType.PointFactor);
		scale.IsSet = true;
		Output.Add(scale);
		RectangleF rectangleF = RectangleF.Empty;
		RectangleF rectangleF2 = baseTransform.GetClipBounds();
		// When both base and pending clips exist, they are intersected; otherwise whichever exists
		// is used. An empty result writes no window.
		if (!rectangleF2.IsEmpty)
		{
			rectangleF = baseTransform.GetClipBounds();
			if (!pendingTransform.GetClipBounds().IsEmpty)
			{
				rectangleF = GeometryUtils.Intersect(rectangleF, pendingTransform.GetClipBounds());
			}
		}
		else
		{
			rectangleF = pendingTransform.GetClipBounds();
		}
		if (!rectangleF.IsEmpty)
		{
			InputWindowCommand window = new InputWindowCommand();
			array = new float[4]
			{
				rectangleF.X,
				rectangleF.Y,
				rectangleF.X + rectangleF.Width,
				rectangleF.Y + rectangleF.Height
			};
			window.SetValues(array);
			window.IsSet = true;
			Output.Add(window);
		}
	}

	/// <summary>
	/// Mirrors WritePageTransform but uses 3.3866665 and further divides offsets by 0.75. It takes
	/// the width from the right margin without integer truncation and divides the clip window by
	/// 0.75. It returns the combined transform so the caller can read its scales.
	/// </summary>
	private IPageInfo2 WriteTextTransform(IPageInfo2 kerning)
	{
		float[] array = null;
		float num = 3.3866665f;
		float num2 = -3.3866665f;
		Matrix matrix = baseTransform.GetMatrix().Clone();
		matrix.Multiply(kerning.GetMatrix(), MatrixOrder.Prepend);
		IPageInfo2 combined = new IPageInfo2(matrix);
		float num3 = combined.GetOffsetX();
		float num4 = combined.GetOffsetY();
		float num5 = combined.GetRotation();
		float num6 = combined.GetScaleX();
		float num7 = combined.GetScaleY();
		if (num5 == 90f)
		{
			num7 = 0f - num7;
		}
		else if (num5 == 270f)
		{
			num6 = 0f - num6;
		}
		else if (num5 % 90f != 0f)
		{
			num5 /= 90f;
		}
		float num8 = LayoutMath.FromDrawingUnits(Context.GetPage().GetLayout().GetMargins().GetLeft()) / 0.75f;
		float num9 = LayoutMath.FromDrawingUnits(Context.GetPage().GetLayout().GetOffset().Y) / 0.75f;
		SizeF sizeF = Context.GetPage().GetSize();
		float num10 = LayoutMath.FromDrawingUnits(LayoutMath.ApplyFontRatio(sizeF.Width - Context.GetPage().GetLayout().GetMargins().GetRight()));
		float num11 = LayoutMath.FromDrawingUnits(LayoutMath.ApplyFontRatio(Context.GetPage().GetSize().Height - Context.GetPage().GetLayout().GetMargins().GetBottom()));
		num3 *= num / 0.75f;
		num4 *= num2 / 0.75f;
		ScalingPointsCommand scalingPoints = new ScalingPointsCommand();
		if (num5 == 90f)
		{
			startPoint = new PointF(num11 - (num9 - num4), num10 - num3);
			endPoint = new PointF(0f, num8);
		}
		else if ((num5 == 0f && num7 < 0f) || num5 == 180f)
		{
			startPoint = new PointF(num3 - num8, num11 - (num9 - num4));
			endPoint = new PointF(num10, 0f);
		}
		else if (num5 == 270f)
		{
			float num12 = Context.GetPage().GetLayout().GetMargins().GetExtentY() * Math.Abs(num2) - Context.GetPage().GetLayout().GetMargins().GetExtentX() * Math.Abs(num);
			startPoint = new PointF(num9 - num4 - num12, num3 - num8);
			endPoint = new PointF(0f, 0f);
		}
		else
		{
			startPoint = new PointF(num3 - num8, num11 - (num9 - num4));
			endPoint = new PointF(num10, 0f);
		}
		array = new float[4]
		{
			startPoint.X,
			startPoint.Y,
			endPoint.X,
			endPoint.Y
		};
		scalingPoints.SetValues(array);
		scalingPoints.IsSet = true;
		Output.Add(scalingPoints);
		if (num5 >= 360f)
		{
			num5 /= 360f;
		}
		NumberParameter rotation = new NumberParameter();
		rotation.SetNumber((int)num5);
		rotation.IsSet = true;
		Output.Add(rotation);
		TransformSettings scale = new TransformSettings();
		scale.SetTransformMatrix(new float[4]
		{
			0f,
			num6 * num,
			0f,
			num7 * num2
		});
		scale.SetScalingType(ScalingType.PointFactor);
		scale.IsSet = true;
		Output.Add(scale);
		RectangleF rectangleF = RectangleF.Empty;
		RectangleF rectangleF2 = baseTransform.GetClipBounds();
		if (!rectangleF2.IsEmpty)
		{
			rectangleF = baseTransform.GetClipBounds();
			if (!kerning.GetClipBounds().IsEmpty)
			{
				rectangleF = GeometryUtils.Intersect(rectangleF, kerning.GetClipBounds());
			}
		}
		else
		{
			rectangleF = kerning.GetClipBounds();
		}
		if (!rectangleF.IsEmpty)
		{
			InputWindowCommand window = new InputWindowCommand();
			array = new float[4]
			{
				rectangleF.X / 0.75f,
				rectangleF.Y / 0.75f,
				(rectangleF.X + rectangleF.Width) / 0.75f,
				(rectangleF.Y + rectangleF.Height) / 0.75f
			};
			window.SetValues(array);
			window.IsSet = true;
			Output.Add(window);
		}
		return combined;
	}

	/// <summary>
	/// Modes used here: 0 opens a polygon at pointer down, 1 at pointer up, 2 closes it at commit.
	/// </summary>
	private void WritePolygonMode(int type)
	{
		PolygonModeCommand polygonMode = new PolygonModeCommand();
		polygonMode.SetMode(type);
		polygonMode.IsSet = true;
		Output.Add(polygonMode);
	}

	private void WriteMoveTo(float x, float y)
	{
		FloatArrayValue2 move = new FloatArrayValue2();
		move.SetValues(new float[2] { x, y });
		move.IsSet = true;
		Output.Add(move);
	}

	private PointF GetPathStart(PathBuilder7 path)
	{
		Element4 element = path[0];
		if (element is QuadShape)
		{
			return ((QuadShape)element).GetShape().GetStart();
		}
		if (element is BitmapElement)
		{
			return ((BitmapElement)element).GetPoints()[0];
		}
		// Only curves and polylines have a start; other kinds throw with their type name appended.
		throw new NotSupportedException(StringTable5.Lookup(-844205181) + element.GetType().FullName);
	}

	private PointF GetPathEnd(PathBuilder7 path)
	{
		Element4 element = path[path.GetCount() - 1];
		if (element is QuadShape)
		{
			return ((QuadShape)element).GetShape().GetEnd();
		}
		if (element is BitmapElement)
		{
			BitmapElement polyline = (BitmapElement)element;
			return polyline.GetPoints()[polyline.GetPoints().Count - 1];
		}
		// Uses the last segment: a curve's end or a polyline's final point.
		throw new NotSupportedException(StringTable5.Lookup(-844205181) + element.GetType().FullName);
	}

	public IPageInfo2 GetBaseTransform()
	{
		return baseTransform;
	}

	public IPageInfo2 GetPendingTransform()
	{
		return pendingTransform;
	}

	public PointF GetStartPoint()
	{
		return startPoint;
	}

	public PointF GetEndPoint()
	{
		return endPoint;
	}

	public bool IsInitialized()
	{
		return initialized;
	}
}
