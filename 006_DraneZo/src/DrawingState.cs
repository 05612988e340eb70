/*
 * Holds the graphics state of one drawing page and applies it to a GraphicsElement surface:
 * transformation matrices, the current and clipping paths, pen attributes, the fill brush or
 * pattern, and text style. Line-attribute setters store a value and then rebuild the surface pen
 * through UpdatePen. Transform methods update baseMatrix, record the latest step in
 * pendingTransform, and map the current path by the inverse step so that the new surface transform
 * does not move it. Fill, stroke and bitmap calls first hand their shape or image to a pending
 * text item, if one is set, and then draw. CopyTo, CloneMessage and CloneDeep build copies that
 * differ in which members are shared.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using gfx = System.Drawing.Graphics;

/// <summary>
/// The Graph state
/// </summary>
internal sealed class DrawingState : ConformanceLevelBase
{
	private long stamp;

	/// <summary>
	/// Page extent in device units, used by FillBackground and by ResetClip for the page rectangle;
	/// ResizeTo replaces it.
	/// </summary>
	private SizeF size; //size of the graphics

	private GraphicsElement surface; //instance of graphics

	/// <summary>
	/// Accumulated transform, reset to identity by Reset; Translate, Rotate, Scale and
	/// MultiplyTransform compose into it, while SetTransform replaces it.
	/// </summary>
	private Matrix baseMatrix; //the final transformation matrix

	/// <summary>
	/// Holds only the most recent step, except after SetTransform, where it is the whole matrix; it
	/// stays null until the first transform call, and FillWithPattern and GetPendingTransform need
	/// it set.
	/// </summary>
	private Matrix pendingTransform; //the current transformation matrix

	/// <summary>
	/// Replaced by CreatePath, SetPath and RestorePath, and by FillWithPattern when it has no
	/// points.
	/// </summary>
	private PathBuilder15 path; //current path

	/// <summary>
	/// After ResetClip this is the page rectangle mapped into user space by the inverse of
	/// baseMatrix.
	/// </summary>
	private PathBuilder15 clipPath; //clipping path

	//pen attributes
	private float lineWidth; //pen thinkness

	private LineCap lineCap; //pen line cap type

	private LineJoin lineJoin; //pen line join type

	private float miterLimit; //miter limit

	/// <summary>
	/// SetDashPattern maps an empty array to null, and UpdatePen sets a custom dash only when this
	/// is non-empty.
	/// </summary>
	private float[] dashPattern; //dash pattern if not null or empty

	private float dashOffset; //dash pattern shift

	//remaining attributes
	private ConfigTable textStyle;

	/// <summary>
	/// Defaults to 0.5 in Initialize and is read by ApplyFlatness.
	/// </summary>
	private double flatness; //flatness tolerance expressing the maximum distance in device space between the mathematically correct path and its approximation by line segments

	/// <summary>
	/// This and the next two lists start empty and disabled; CopyTo clones them with CloneMessage,
	/// CloneDeep with CreateLayout.
	/// </summary>
	private ArrayNode fills;

	private ArrayNode strokes;

	private ArrayNode clips;

	private DefaultStyleMap textOptions;

	/// <summary>
	/// Only stored and returned here; DrawText sets opacity on the surface separately.
	/// </summary>
	private float opacity;

	/// <summary>
	/// Set or cleared by SetFontFamily from the name and its operands.
	/// </summary>
	private ColorSpace4 colorSpace;

	/// <summary>
	/// The last brush given to SetBrush; in pattern mode it holds the 1×1 placeholder TextureBrush
	/// whose rotation CreateTextureBrush reads.
	/// </summary>
	private Brush brush;

	/// <summary>
	/// Non-null means fills go through a generated texture rather than the surface brush; every
	/// plain SetBrush call clears it.
	/// </summary>
	private ColorSpaceBase2 patternColorSpace;

	private string fontFamily = StringDecoder2.DecodeString(1580633118);

	private ColorTransform5 hyperlink;

	/// <summary>
	/// A text item that captures the next fill, stroke or bitmap; each consumer clears it after one
	/// use.
	/// </summary>
	private TextItem pendingObject;

	/// <summary>
	/// Passed to every list and table this class creates, so copies stay in the same mode.
	/// </summary>
	protected bool isDeferred = false;

	/// <summary>
	/// Fields are assigned before Initialize because Initialize and Reset reach the surface through
	/// GetSurface.
	/// </summary>
	public DrawingState(GraphicsElement graphics, SizeF pageSize, bool deferred)
		: base(StringDecoder2.DecodeString(1580224026), true)
	{
		size = pageSize;
		surface = graphics;
		isDeferred = deferred;

		Initialize();
	}

	/// <summary>
	/// Used only by the cloning methods; it leaves every other field unset until CopyTo or
	/// CloneDeep fills it.
	/// </summary>
	private DrawingState(bool deferred)
		: base(StringDecoder2.DecodeString(1580224026), true)
	{
		isDeferred = deferred;
	}

	/// <summary>
	/// The text style is seeded from the font held by the surface's transform state, which the cast
	/// requires to be a FontWrapper.
	/// </summary>
	private void Initialize()
	{
		textStyle = new FontDictionary(new FontReference(((FontWrapper)GetSurface().GetTransformState()).GetInnerFont()), StringDecoder2.DecodeString(1580208336), null, null, null, null, -1, isDeferred);
		flatness = 0.5;
		fills = new ArrayNode(new ProtocolMessage[0], isDeferred);
		fills.Disable();
		strokes = new ArrayNode(0, isDeferred);
		strokes.Disable();
		clips = new ArrayNode(0, isDeferred);
		clips.Disable();

		hyperlink = ColorIntentConverter.LoadProfile(StringDecoder2.DecodeString(1580222071));

		// Reset runs after the lists exist and before textOptions is created; it needs the surface
		// and size, both set by the constructor.
		Reset();

		textOptions = new DefaultStyleMap();
	}

	/// <summary>
	/// Restores identity transform, page clip, black solid fill and default pen; pendingTransform
	/// and the surface's own transform are left as they are.
	/// </summary>
	public void Reset()
	{
		//reset base matrix
		baseMatrix = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f);

		//reset clipping
		CreatePath();
		// Runs after baseMatrix becomes identity, so the clip path equals the page rectangle.
		ResetClip();

		//reset line attributes
		SetBrush(Color.Black);
		lineWidth = 1.0f;
		lineCap = LineCap.Flat;
		lineJoin = LineJoin.Miter;
		miterLimit = 10.0f;
		dashPattern = null;
		dashOffset = 0.0f;
		// Called once after all pen fields are set, so the surface gets one pen reflecting every
		// default.
		UpdatePen();
	}

	/// <summary>
	/// The size field is updated before Reset so that ResetClip builds the clip from the new page
	/// size; for example, 800×600 gives a clip of 0,0,800,600.
	/// </summary>
	public void ResizeTo(Size newSize)
	{
		size = new SizeF(newSize.Width, newSize.Height);
		surface.SetPageSize(newSize);
		Reset();
	}

	/// <summary>
	/// Swaps the surface for one drawing into a new 32-bit ARGB bitmap, carrying over the
	/// renderable flag, and returns the bitmap so the caller can read what gets drawn.
	/// </summary>
	public Image CreateImage(int width, int height)
	{
		Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		bool renderable = surface.IsRenderable();
		surface = new BitmapGraphicsContext(gfx.FromImage(bitmap), bitmap);
		((BitmapGraphicsContext)surface).SetVisible(renderable);

		Image image = bitmap;
		return image;
	}

	/// <summary>
	/// Fills the whole page with the surface's stroke colour and then restores the previous fill;
	/// the clone keeps the saved brush apart from the one SetBrush installs.
	/// </summary>
	public void FillBackground()
	{
		Brush previous = (Brush)GetBrush().Clone();
		SetBrush(GetSurface().GetStrokeColor());
		RectangleF bounds = new RectangleF(0.0f, 0.0f, size.Width, size.Height);
		GetSurface().FillRectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		SetBrush(previous);
	}

	/// <summary>
	/// Copies this state into target. Matrices, paths, dash array and lists get new copies. The
	/// text style, pattern colour space and hyperlink are shared references, and so is the brush
	/// when a pattern is set.
	/// </summary>
	public void CopyTo(DrawingState target)
	{
		target.size = size;
		// The target gets its own surface copy, so Release on one state acts only on its own
		// surface.
		target.surface = surface.Clone4();
		target.baseMatrix = baseMatrix.Clone();
		// When this state has no pending step, the target keeps whatever it had, which is null on
		// a fresh instance.
		if (pendingTransform != null)
		{
			target.pendingTransform = pendingTransform.Clone();
		}// end of if

		// Path copies mean that later transforms or widening on the target leave this state's path
		// unchanged.
		target.path = (PathBuilder15)path.Clone();
		target.clipPath = clipPath == null ? null : (PathBuilder15)clipPath.Clone();
		target.lineWidth = lineWidth;
		target.lineCap = lineCap;
		target.lineJoin = lineJoin;
		target.miterLimit = miterLimit;

		// The dash array is copied element by element because NormalizeDashPattern edits arrays in
		// place.
		if (dashPattern == null)
		{
			target.dashPattern = null;
		}
		else
		{
			target.dashPattern = new float[dashPattern.Length];
			Array.Copy(dashPattern, 0, target.dashPattern, 0, dashPattern.Length);
		}// end of if else

		target.dashOffset = dashOffset;
		target.textStyle = textStyle;
		target.flatness = flatness;
		target.fills = (ArrayNode)fills.CloneMessage();
		target.strokes = (ArrayNode)strokes.CloneMessage();
		target.clips = (ArrayNode)clips.CloneMessage();
		target.textOptions = new DefaultStyleMap();
		textOptions.CopyFrom(target.textOptions);
		target.fontFamily = fontFamily;

		if (colorSpace != null)
		{
			target.colorSpace = (ColorSpace4)colorSpace.Build();
		}// end of if

		if (hyperlink != null)
		{
			target.hyperlink = hyperlink;
		}// end of if

		target.patternColorSpace = patternColorSpace;
		if (patternColorSpace != null)
		{
			target.brush = brush;
		}
	}

	/// <summary>
	/// Creates a bare instance through the private constructor and fills it with CopyTo.
	/// </summary>
	public override ProtocolMessage CloneMessage()
	{
		DrawingState copy = new DrawingState(isDeferred);
		CopyTo(copy);

		ProtocolMessage message = copy;
		return message;
	}

	/// <summary>
	/// Deeper than CopyTo: the text style is copied into a new ConfigTable, the lists go through
	/// CreateLayout with the given flag, and the hyperlink is rebuilt from its rendering intent;
	/// the brush and pattern colour space are always shared.
	/// </summary>
	public ConformanceLevelBase CloneDeep(bool deep)
	{
		DrawingState copy = new DrawingState(isDeferred);
		copy.size = size;
		copy.surface = surface.Clone4();
		copy.baseMatrix = baseMatrix.Clone();
		if (pendingTransform != null)
		{
			copy.pendingTransform = pendingTransform.Clone();
		}// end of if

		copy.path = (PathBuilder15)path.Clone();
		copy.clipPath = clipPath == null ? null : (PathBuilder15)clipPath.Clone();
		copy.lineWidth = lineWidth;
		copy.lineCap = lineCap;
		copy.lineJoin = lineJoin;
		copy.miterLimit = miterLimit;

		if (dashPattern == null)
		{
			copy.dashPattern = null;
		}
		else
		{
			copy.dashPattern = new float[dashPattern.Length];
			Array.Copy(dashPattern, 0, copy.dashPattern, 0, dashPattern.Length);
		}// end of if else

		copy.dashOffset = dashOffset;
		copy.textStyle = new ConfigTable(isDeferred);
		textStyle.CopyTo2(copy.textStyle);
		copy.flatness = flatness;
		copy.fills = (ArrayNode)fills.CreateLayout(deep);
		copy.strokes = (ArrayNode)strokes.CreateLayout(deep);
		copy.clips = (ArrayNode)clips.CreateLayout(deep);
		copy.textOptions = new DefaultStyleMap();
		textOptions.CopyFrom(copy.textOptions);
		copy.patternColorSpace = patternColorSpace;
		copy.brush = brush;
		copy.fontFamily = fontFamily;
		if (colorSpace != null)
		{
			copy.colorSpace = (ColorSpace4)colorSpace.Build();
		}// end of if

		if (hyperlink != null)
		{
			copy.hyperlink = ColorIntentConverter.LoadProfile(hyperlink.GetRenderingIntent());
		}

		ConformanceLevelBase result = copy;
		return result;
	}

	public DrawingState CloneTyped()
	{
		DrawingState copy = (DrawingState)(CloneMessage());
		DrawingState result = copy;
		return result;
	}

	/// <summary>
	/// Releases only this state's surface; copies made through Clone4 have their own.
	/// </summary>
	public void Release()
	{
		surface.Release();
	}

	/// <summary>
	/// Builds a fresh black pen from the stored width, caps, join, miter limit and dash, and
	/// installs it on the surface.
	/// </summary>
	private void UpdatePen()
	{
		Pen pen = new Pen(Color.Black, lineWidth);
		pen.StartCap = lineCap;
		pen.EndCap = lineCap;
		pen.LineJoin = lineJoin;
		pen.MiterLimit = miterLimit;
		if (dashPattern != null && dashPattern.Length > 0)
		{
			pen.DashStyle = DashStyle.Custom;
			pen.DashPattern = dashPattern;
			pen.DashOffset = dashOffset;
			// LineCap.Square has no DashCap counterpart; Flat, Round and Triangle have the same
			// numeric values in both enums, so the cast maps them directly.
			if (lineCap == LineCap.Square)
			{
				pen.DashCap = DashCap.Flat;
			}// end of if
			else
			{
				pen.DashCap = (DashCap)lineCap;
			}// end of if else
		}// end of if
		GetSurface().SetOutlinePen(pen);
	}

	/// <summary>
	/// Returns the surface's current pen, not a copy made here.
	/// </summary>
	public Pen GetPen()
	{
		Pen pen = GetSurface().GetOutlinePen();
		return pen;
	}

	/// <summary>
	/// In pattern mode an empty path or a null texture draws nothing; otherwise the generated
	/// texture becomes the surface brush before the fill.
	/// </summary>
	public void FillPath(ExecutionContext context)
	{
		if (patternColorSpace == null)
		{
			FillPathShape(path);
		}
		else
		{
			if (path.GetPath().PointCount > 0)
			{
				TextureBrush texture = CreateTextureBrush(context, path.GetBounds());
				if (texture != null)
				{
					GetSurface().SetFillBrush(texture);
					FillPathShape(path);
				}// end of if
			}// end of if
		}// end of if else
	}

	/// <summary>
	/// Reads the rotation of the stored placeholder brush as atan2(m12, m11) rounded to whole
	/// degrees; for example, elements 0, 1, -1, 0 give atan2(1, 0) = π/2, so 90. The brush field
	/// must be a TextureBrush here, which holds when pattern mode was entered through the operand
	/// overload of SetBrush.
	/// </summary>
	private TextureBrush CreateTextureBrush(ExecutionContext context, RectangleF bounds)
	{
		TextureBrush texture = (TextureBrush)brush;
		Matrix transform = texture.Transform;
		float angle = (float)Math.Atan2(transform.Elements[1], transform.Elements[0]);
		float degrees = (float)Math.Round(((angle * 180.0) / Math.PI));
		texture = patternColorSpace.CreateBrush(bounds, GetSurface().IsRenderable(), degrees, context);
		
		if (texture != null)
		{
			Matrix textureTransform = texture.Transform;
			texture.Transform = textureTransform;
			TextureBrush result = texture;
			return result;
		}
		
		return null;
	}

	public void Stroke()
	{
		StrokePath(path);
	}

	/// <summary>
	/// Widens the current path in place with the surface pen, turning its outline into a fillable
	/// area.
	/// </summary>
	public void SetPathPen()
	{
		path.Widen(GetSurface().GetOutlinePen());
	}

	/// <summary>
	/// Handles only font type 1; for any other type it returns null. The code is mapped to a name
	/// through one node, and the name to a glyph entry through a child table. The font is created
	/// lazily at the spec size times fontMatrix[3], so size 12 with 0.5 gives 6 points. The outline
	/// is built at 0,0, and x and y do not enter it.
	/// </summary>
	public GraphicsPath BuildTextPath(int code, float x, float y)
	{
		int fontType = textStyle.GetInteger(StringDecoder2.DecodeString(1580472787));
		switch (fontType)
		{
			case 1:
				var glyphName = textStyle.GetNode(StringDecoder2.DecodeString(1580571784)).GetText(code);
				var glyph = textStyle.GetChildTable(StringDecoder2.DecodeString(1580572541)).GetElement(glyphName);

				ConfigTable table = textStyle;
				StateOperator fontOperator = (StateOperator)table.GetElement(StringDecoder2.DecodeString(1580211350));
				// Falls back to a nested table when the style has no operator of its own; that
				// table then also supplies the font matrix.
				if (fontOperator == null)
				{
					table = (ConfigTable)table.GetElement(StringDecoder2.DecodeString(1580233674));
					if (table != null)
					{
						fontOperator = (StateOperator)table.GetElement(StringDecoder2.DecodeString(1580211350));
					}// end of if
				}// end of if

				if (fontOperator.GetState() != null)
				{
					Font font = fontOperator.GetState().GetFont();
					if (font == null)
					{
						float fontSize = (float)fontOperator.GetState().GetFontSpec().GetSize();
						float[] fontMatrix = table.GetNode(StringDecoder2.DecodeString(1580572494)).ToFloatArray();
						fontSize *= fontMatrix[3];
						font = new Font(fontOperator.GetState().GetFontSpec().GetFamilyName(), fontSize, (FontStyle)fontOperator.GetState().GetFontSpec().GetStyle(), GraphicsUnit.Point);
						fontOperator.GetState().SetFont(font);
					}// end of if

					GraphicsPath outline = fontOperator.GetState().GetGlyphPath(((TransformedShape)glyph).GetContent(), 0.0f, 0.0f);
					return outline;
				}// end of if
				return null;
		}

		return null;
	}

	/// <summary>
	/// A pending item must be a FontGlyph, or an exception is thrown. The glyph gets a closed
	/// clone, so later edits to the shape do not reach it, and the shape is still filled on the
	/// surface.
	/// </summary>
	public void FillPathShape(PathBuilder15 shape)
	{
		if (pendingObject != null)
		{
			if (!(pendingObject is FontGlyph))
			{
				throw new InvalidOperationException(StringDecoder2.DecodeString(1580227935));
			}// end of if

			FontGlyph glyph = (FontGlyph)pendingObject;
			shape.CloseAllFigures(true);
			glyph.SetPath((PathBuilder15)(shape.Clone()));
			pendingObject = null;
		}// end of if

		GetSurface().FillOutline(shape.GetPath());
	}

	/// <summary>
	/// A pending glyph receives the widened outline of the stroke rather than the centre line, and
	/// the stroke is then drawn normally.
	/// </summary>
	public void StrokePath(PathBuilder15 shape)
	{
		if (pendingObject != null)
		{
			if (!(pendingObject is FontGlyph))
			{
				throw new InvalidOperationException(StringDecoder2.DecodeString(1580227841));
			}// end of if

			FontGlyph glyph = (FontGlyph)pendingObject;
			glyph.SetPath(WidenPath(shape));
			pendingObject = null;
		}// end of if

		StrokePathTransformed(shape, null);
	}

	/// <summary>
	/// Widens a clone so that the original shape is still available for the stroke itself.
	/// </summary>
	private PathBuilder15 WidenPath(PathBuilder15 shape)
	{
		PathBuilder15 widened = (PathBuilder15)shape.Clone();
		widened.Widen(GetSurface().GetOutlinePen());
		PathBuilder15 result = widened;
		return result;
	}

	/// <summary>
	/// The given shape is mapped in place by the inverse transform, and the pen carries the
	/// transform instead, so the line width is scaled with it; the original pen is put back after
	/// drawing.
	/// </summary>
	public void StrokePathTransformed(PathBuilder15 shape, Matrix transform)
	{
		PathBuilder15 target = shape;
		if (transform != null)
		{
			Matrix inverse = transform.Clone();
			inverse.Invert();
			target.Transform(inverse);
			Pen original = GetSurface().GetOutlinePen();
			Pen pen = (Pen)original.Clone();
			pen.Transform = transform;
			GetSurface().SetOutlinePen(pen);
			GetSurface().DrawOutline(target.GetPath());
			GetSurface().SetOutlinePen(original);
		}
		else
		{
			GetSurface().DrawOutline(target.GetPath());
		}// end of if else
	}

	/// <summary>
	/// Uses the clip path when the current path is empty, maps it back by the inverse of the last
	/// transform step, and sizes the texture as a square covering the bounds rotated by the inverse
	/// of that step's angle. For example, 100×50 bounds at 90° rotate to 50×100, giving a 100×100
	/// square at the original X and Y. SetBrush then clears patternColorSpace, so FillPath fills
	/// directly with this texture.
	/// </summary>
	public void FillWithPattern(ColorSpaceBase2 pattern, ExecutionContext context)
	{
		if (path.GetPath().PointCount == 0)
		{
			path = (PathBuilder15)clipPath.Clone();
		}

		Matrix inverse = pendingTransform.Clone();
		inverse.Invert();
		path.Transform(inverse);
		RectangleF bounds = path.GetBounds();

		float angle = (float)Math.Atan2(pendingTransform.Elements[1], pendingTransform.Elements[0]);
		float degrees = (float)Math.Round(((angle * 180.0) / Math.PI));
		var rotation = new TransformMatrix4();
		PointF center = new PointF(bounds.Left + (bounds.Width) / 2, bounds.Top + (bounds.Height) / 2);
		rotation.RotateAround(-angle, center, MatrixOrder.Prepend);
		RectangleF rotated = rotation.TransformRectangle(bounds);
		bounds = new RectangleF(bounds.X, bounds.Y, Math.Max(rotated.Width, rotated.Height), Math.Max(rotated.Width, rotated.Height));

		TextureBrush texture = pattern.CreateBrush(bounds, GetSurface().IsRenderable(), context, degrees);
		if (texture != null)
		{
			SetBrush(texture);
			FillPath(context);
		}// end of if
	}

	/// <summary>
	/// Arms the next FillPathShape, StrokePath or DrawBitmap call to capture its result into this
	/// item.
	/// </summary>
	public void SetPendingObject(TextItem item)
	{
		pendingObject = item;
	}

	public bool HasPendingObject()
	{
		bool hasPending = pendingObject != null;
		return hasPending;
	}

	/// <summary>
	/// Looks up the font operator, possibly in a nested table, and installs it on the surface. It
	/// applies the style's matrix or resets a non-identity matrix, and picks the PDF fill mode with
	/// the style's opacity only when a certain integer entry equals 2. It then creates the font
	/// lazily as in BuildTextPath and draws the single character. range and context are not read.
	/// </summary>
	public void DrawText(CodeRange range, char character, float x, float y, ExecutionContext context)
	{
		GraphicsElement graphics = GetSurface();

		ConfigTable table = textStyle;
		StateOperator fontOperator = (StateOperator)table.GetElement(StringDecoder2.DecodeString(1580211350));
		if (fontOperator == null)
		{
			table = (ConfigTable)table.GetElement(StringDecoder2.DecodeString(1580233674));
			if (table != null)
			{
				fontOperator = (StateOperator)table.GetElement(StringDecoder2.DecodeString(1580211350));
			}
		}

		if (fontOperator.GetState() != null)
		{
			graphics.SetTransformState(new FontWrapper(table));
			
			ProtocolMessage entry = textStyle.GetElement(StringDecoder2.DecodeString(1580212047));
			if (entry != null)
			{
				float[] values = ((PayloadNode2)entry).ToFloatArray();
				graphics.SetMatrix(new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]));
			}
			else if (!graphics.GetMatrix().IsIdentity)
			{
				graphics.SetMatrix(new Matrix());
			}

			entry = textStyle.GetElement(StringDecoder2.DecodeString(1580572613));
			if (entry != null && textStyle.GetInteger(StringDecoder2.DecodeString(1580572613)) == 2)
			{
				graphics.SetFillMode(FillMode3.PDF);
				graphics.SetOpacity((float)textStyle.GetDouble(StringDecoder2.DecodeString(1580572441)));
			}
			else
			{
				graphics.SetFillMode(FillMode3.Normal);
			}

			Font font = fontOperator.GetState().GetFont();
			if (font == null)
			{
				float fontSize = (float)fontOperator.GetState().GetFontSpec().GetSize();
				float[] fontMatrix = table.GetNode(StringDecoder2.DecodeString(1580572494)).ToFloatArray();
				fontSize *= fontMatrix[3];
				font = new Font(fontOperator.GetState().GetFontSpec().GetFamilyName(), fontSize, (FontStyle)fontOperator.GetState().GetFontSpec().GetStyle(), GraphicsUnit.Point);
				fontOperator.GetState().SetFont(font);
			}// end of if
		}// end of if

		string text = new string(new char[] { character });
		graphics.DrawString(text, x, y);
	}

	/// <summary>
	/// Follows the same steps as the character overload and draws the whole string in one call.
	/// </summary>
	public void DrawText(CodeRange range, string text, float x, float y, ExecutionContext context)
	{
		GraphicsElement graphics = GetSurface();

		ConfigTable table = textStyle;
		StateOperator fontOperator = (StateOperator)table.GetElement(StringDecoder2.DecodeString(1580211350));
		if (fontOperator == null)
		{
			table = (ConfigTable)table.GetElement(StringDecoder2.DecodeString(1580233674));
			if (table != null)
			{
				fontOperator = (StateOperator)table.GetElement(StringDecoder2.DecodeString(1580211350));
			}
		}

		if (fontOperator.GetState() != null)
		{
			graphics.SetTransformState(new FontWrapper(table));
			ProtocolMessage entry = textStyle.GetElement(StringDecoder2.DecodeString(1580212047));
			if (entry != null)
			{
				float[] values = ((PayloadNode2)entry).ToFloatArray();
				graphics.SetMatrix(new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]));
			}
			else
			{
				if (!graphics.GetMatrix().IsIdentity)
				{
					graphics.SetMatrix(new Matrix());
				}// end of if
			}// end of if else

			entry = textStyle.GetElement(StringDecoder2.DecodeString(1580572613));
			if (entry != null && textStyle.GetInteger(StringDecoder2.DecodeString(1580572613)) == 2)
			{
				graphics.SetFillMode(FillMode3.PDF);
				graphics.SetOpacity((float)textStyle.GetDouble(StringDecoder2.DecodeString(1580572441)));
			}
			else
			{
				graphics.SetFillMode(FillMode3.Normal);
			}// end of if else
		}// end of if

		Font font = fontOperator.GetState().GetFont();
		if (font == null)
		{
			float fontSize = (float)fontOperator.GetState().GetFontSpec().GetSize();
			float[] fontMatrix = table.GetNode(StringDecoder2.DecodeString(1580572494)).ToFloatArray();
			fontSize *= fontMatrix[3];
			font = new Font(fontOperator.GetState().GetFontSpec().GetFamilyName(), fontSize, (FontStyle)fontOperator.GetState().GetFontSpec().GetStyle(), GraphicsUnit.Point);
			fontOperator.GetState().SetFont(font);
		}// end of if

		graphics.DrawString(text, x, y);
	}

	/// <summary>
	/// Does nothing unless a pattern is set and the area is non-empty. The texture transform undoes
	/// only the diagonal scale and translation of baseMatrix and flips y; for example, base
	/// 2,0,0,2,10,20 with texture offset 30,40 gives 0.5,0,0,-0.5,10,10.
	/// </summary>
	public void FillRectTexture(RectangleF area, ExecutionContext context)
	{
		if (patternColorSpace != null && area != Rectangle.Empty)
		{
			TextureBrush texture = CreateTextureBrush(context, area);
			if (texture != null)
			{
				texture.Transform = new Matrix(
					1.0f / baseMatrix.Elements[0], 0.0f,
					0.0f, -1.0f / baseMatrix.Elements[3],
					(texture.Transform.Elements[4] - baseMatrix.Elements[4]) / baseMatrix.Elements[0],
					(texture.Transform.Elements[5] - baseMatrix.Elements[5]) / baseMatrix.Elements[3]);
				GetSurface().SetFillBrush(texture);
			}// end of if
		}// end of if
	}

	/// <summary>
	/// A pending item must be a SymbolItem, or an exception is thrown. It stores the bitmap, tags
	/// it with the item's content, keeps the matrix and draws it as an object; without a pending
	/// item the bitmap is drawn directly. Both paths draw with the inverse of the matrix.
	/// </summary>
	public void DrawBitmap(System.Drawing.Bitmap bitmap, System.Drawing.Drawing2D.Matrix matrix)
	{
		if (pendingObject != null)
		{
			if (!(pendingObject is SymbolItem))
			{
				throw new InvalidOperationException(StringDecoder2.DecodeString(1580228042));
			}// end of if

			SymbolItem symbol = (SymbolItem)pendingObject;
			symbol.SetImage(bitmap);
			symbol.GetImage().Tag = pendingObject.GetContent();
			symbol.SetTransform(matrix);

			DrawObject(symbol.GetContent(), symbol.GetLabel(), bitmap, matrix);
			pendingObject = null;
		}
		else
		{
			GraphicsElement graphics = GetSurface();
			Matrix inverse = matrix.Clone();
			inverse.Invert();
			graphics.DrawImage(bitmap, inverse, Color.Empty);
		}
	}

	/// <summary>
	/// The caller's matrix is cloned before inversion, so it is left unchanged.
	/// </summary>
	public void DrawObject(object content, string label, System.Drawing.Bitmap bitmap, System.Drawing.Drawing2D.Matrix matrix)
	{
		GraphicsElement graphics = GetSurface();
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		graphics.DrawObject(content, label, bitmap, inverse);
	}

	/// <summary>
	/// Null when there is no path or when the path has no current point.
	/// </summary>
	public PointF? GetCurrentPoint()
	{
		return path?.GetCurrentPointOrNull();
	}

	/// <summary>
	/// With dx = 10, existing path points shift by -10 so that the surface's +10 translation draws
	/// them where they were.
	/// </summary>
	public void Translate(double dx, double dy)
	{
		Matrix inverse = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, (float)-dx, (float)-dy);
		path.Transform(inverse);
		baseMatrix.Translate((float)dx, (float)dy);
		pendingTransform = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, (float)dx, (float)dy);
		GetSurface().Translate(dx, dy);
	}

	/// <summary>
	/// Matrix rotation takes degrees, while the surface receives radians, so 90 is sent as π/2.
	/// </summary>
	public void Rotate(float angle)
	{
		Matrix inverse = new Matrix();
		inverse.Rotate(-angle);
		path.Transform(inverse);

		baseMatrix.Rotate(angle);
		pendingTransform = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f);
		pendingTransform.Rotate(angle);
		GetSurface().Rotate(angle * Math.PI / 180.0);
	}

	/// <summary>
	/// The path is divided by the factors; a zero factor gives an infinite inverse entry.
	/// </summary>
	public void Scale(double sx, double sy)
	{
		Matrix inverse = new Matrix((float)(1 / sx), 0.0f, 0.0f, (float)(1 / sy), 0.0f, 0.0f);
		path.Transform(inverse);

		baseMatrix.Scale((float)sx, (float)sy);
		pendingTransform = new Matrix((float)sx, 0.0f, 0.0f, (float)sy, 0.0f, 0.0f);
		GetSurface().Scale(sx, sy);
	}

	/// <summary>
	/// Replaces the transform instead of composing it. The path is mapped by baseMatrix followed by
	/// the inverse of the new matrix, from the old user space through device space into the new
	/// one.
	/// </summary>
	public void SetTransform(Matrix matrix)
	{
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		// Matrix.Multiply prepends by default, so baseMatrix is applied to a point before the
		// inverse.
		inverse.Multiply(baseMatrix);
		path.Transform(inverse);

		GetSurface().SetTransform(matrix);
		baseMatrix = matrix.Clone();
		pendingTransform = matrix.Clone();
	}

	/// <summary>
	/// Returns a copy, so callers cannot alter the stored matrix.
	/// </summary>
	public Matrix GetBaseMatrix()
	{
		// return base matrix
		Matrix result = baseMatrix.Clone();
		return result;
	}

	public Matrix GetPendingTransform()
	{
		Matrix result = pendingTransform.Clone();
		return result;
	}

	/// <summary>
	/// Prepends matrix to baseMatrix, so it acts first on user coordinates, and stores it alone as
	/// the pending step.
	/// </summary>
	public void MultiplyTransform(Matrix matrix)
	{
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		path.Transform(inverse);

		GetSurface().MultiplyTransform(matrix);
		baseMatrix.Multiply(matrix);
		pendingTransform = matrix.Clone();
	}

	public PathBuilder15 GetPath()
	{
		PathBuilder15 result = path;
		return result;
	}

	public void SetPath(PathBuilder15 newPath)
	{
		path = newPath;
	}

	/// <summary>
	/// Replaces the current path with an empty one and returns that same stored instance, so later
	/// edits by the caller change the state's path.
	/// </summary>
	public PathBuilder15 CreatePath()
	{
		path = new PathBuilder15();
		path.Transform(baseMatrix);
		PathBuilder15 result = path;
		return result;
	}

	/// <summary>
	/// Clears the surface clip and rebuilds clipPath as the page in user space; with a base scale
	/// of 2, an 800×600 page becomes 400×300.
	/// </summary>
	public void ResetClip()
	{
		GetSurface().SetClip(null);
		Matrix inverse = baseMatrix.Clone();
		inverse.Invert();

		Rectangle bounds = new Rectangle(0, 0, (int)size.Width, (int)size.Height);
		clipPath = new PathBuilder15();
		clipPath.AddRectangle(bounds);
		clipPath.Transform(inverse);

		GetSurface().Commit2();
	}

	/// <summary>
	/// Stores the reference as given without copying it; null removes the surface clip.
	/// </summary>
	public void SetClipPath(PathBuilder15 clip)
	{
		clipPath = clip;
		if (clip == null)
		{
			GetSurface().SetClip(null);
		}
		else
		{
			GetSurface().SetClip(clipPath.GetPath());
		}// end of if else
	}

	/// <summary>
	/// Copies the clip so that later edits to the current path leave the clip path unchanged.
	/// </summary>
	public void RestorePath()
	{
		path = (PathBuilder15)clipPath.Clone();
	}

	public void SetLineWidth(double width)
	{
		lineWidth = (float)width;
		UpdatePen();
	}

	public double GetLineWidth()
	{
		double result = lineWidth;
		return result;
	}

	public float GetDashOffset()
	{
		float result = dashOffset;
		return result;
	}

	public float[] GetDashPattern()
	{
		float[] result = dashPattern;
		return result;
	}

	/// <summary>
	/// The pattern must not be null. An empty array means a solid line and resets the offset to 0.
	/// </summary>
	public void SetDashPattern(float[] pattern, float offset)
	{
		if (pattern.Length == 0)
		{
			dashPattern = null;
			dashOffset = 0.0f;
		}
		else
		{
			dashPattern = NormalizeDashPattern(pattern);
			dashOffset = offset;
		}// end of if else

		UpdatePen();
	}

	/// <summary>
	/// Only two-element patterns are changed: a zero entry becomes 0.001, so 0,3 becomes 0.001,3.
	/// The caller's array is edited in place and returned.
	/// </summary>
	private static float[] NormalizeDashPattern(float[] pattern)
	{
		if (pattern.Length == 2)
		{
			if (pattern[0] == 0.0f)
			{
				pattern[0] = 0.001f;
			}// end of if	

			if (pattern[1] == 0.0f)
			{
				pattern[1] = 0.001f;
			}// end of if
		}// end of if

		float[] result = pattern;
		return result;
	}

	public LineCap GetLineCap()
	{
		LineCap result = lineCap;
		return result;
	}

	public void SetLineCap(LineCap cap)
	{
		lineCap = cap;
		UpdatePen();
	}

	/// <summary>
	/// 0 maps to Flat and 1 to Round; every other value, including negatives, maps to Square.
	/// </summary>
	internal static LineCap ToLineCap(int value)
	{
		switch (value)
		{
			case 0:
				return LineCap.Flat;
			case 1:
				return LineCap.Round;
			default:
				return LineCap.Square;
		}// end of switch
	}

	public LineJoin GetLineJoin()
	{
		LineJoin result = lineJoin;
		return result;
	}

	public void SetLineJoin(LineJoin join)
	{
		lineJoin = join;
		UpdatePen();
	}

	/// <summary>
	/// 0 maps to Miter and 1 to Round; every other value maps to Bevel.
	/// </summary>
	internal static LineJoin ToLineJoin(int value)
	{
		switch (value)
		{
			case 0:
				return LineJoin.Miter;
			case 1:
				return LineJoin.Round;
			default:
				return LineJoin.Bevel;
		}// end of switch
	}

	public float GetMiterLimit()
	{
		float result = miterLimit;
		return result;
	}

	public void SetMiterLimit(float limit)
	{
		miterLimit = limit;
		UpdatePen();
	}

	/// <summary>
	/// Adds this state to the context and always reports success.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		context.Append(this);
		return true;
	}

	public ConfigTable GetTextStyle()
	{
		ConfigTable result = textStyle;
		return result;
	}

	public void SetTextStyle(ConfigTable style)
	{
		textStyle = style;
	}

	public double GetFlatness()
	{
		double result = flatness;
		return result;
	}

	public void SetFlatness(double value)
	{
		flatness = value;
	}

	/// <summary>
	/// Flattens the current path in place with an identity matrix and the stored tolerance.
	/// </summary>
	public void ApplyFlatness()
	{
		path.Flatten(new Matrix(), (float)flatness);
	}

	public ArrayNode GetFills()
	{
		ArrayNode result = fills;
		return result;
	}

	public void SetFills(ArrayNode value)
	{
		fills = value;
	}

	/// <summary>
	/// Every plain brush leaves pattern mode, and the surface gets the brush at once.
	/// </summary>
	public void SetBrush(Brush fill)
	{
		GetSurface().SetFillBrush(fill);
		patternColorSpace = null;
		brush = fill;
	}

	/// <summary>
	/// A 1×1 texture whose first operand is an OpaqueValue is a placeholder: it enters pattern mode
	/// without touching the surface brush. A non-empty operand list requires fill to be a
	/// TextureBrush.
	/// </summary>
	public void SetBrush(Brush fill, object[] operands)
	{
		if (operands != null && operands.Length > 0)
		{
			TextureBrush texture = (TextureBrush)fill;

			var isPatternPlaceholder = texture.Image.Width == 1 && texture.Image.Height == 1 && operands[0] is OpaqueValue;
			if (isPatternPlaceholder)
			{
				patternColorSpace = (ColorSpaceBase2)((OpaqueValue)operands[0]).GetValue();
				brush = texture;
				return;
			}
		}

		patternColorSpace = null;
		SetBrush(fill);
	}

	public void SetBrush(Color color)
	{
		SetBrush(new SolidBrush(color));
	}

	public string GetFontFamily()
	{
		string result = fontFamily;
		return result;
	}

	/// <summary>
	/// Three exact names, or a name containing a given text, build a colour space from the
	/// operands. A name outside the four accepted ones, with no colour space, sets a fixed fallback
	/// family. An accepted name that is not one of the colour-space names clears colorSpace. Every
	/// path returns true.
	/// </summary>
	public bool SetFontFamily(string name, ProtocolMessage[] operands)
	{
		bool hasColorSpace = false;
		if ((name.Equals(StringDecoder2.DecodeString(1580292668)) || name.Equals(StringDecoder2.DecodeString(1580233936)) || name.Equals(StringDecoder2.DecodeString(1580233922))) || name.Contains(StringDecoder2.DecodeString(1580228086)))
		{
			colorSpace = ColorSpace4.FromOperands(operands);
			if (colorSpace != null)
			{
				hasColorSpace = true;
			}
		}

		if (!(name.Equals(StringDecoder2.DecodeString(1580633118)) || name.Equals(StringDecoder2.DecodeString(1580633129)) || name.Equals(StringDecoder2.DecodeString(1580633103)) || name.Equals(StringDecoder2.DecodeString(1580292658)) || hasColorSpace))
		{
			fontFamily = StringDecoder2.DecodeString(1580633129);
			return true;
		}// end of if

		fontFamily = name;
		if (!fontFamily.Equals(StringDecoder2.DecodeString(1580292668)) && !fontFamily.Equals(StringDecoder2.DecodeString(1580233936)) && !fontFamily.Equals(StringDecoder2.DecodeString(1580233922)) && !name.Contains(StringDecoder2.DecodeString(1580228086)))
		{
			colorSpace = null;
		}// end of if

		return true;
	}

	public Color GetColor()
	{
		// Color.Empty when the surface's brush is not a SolidBrush, for example a texture.
		Color result = GetSurface().GetDefaultBrush() is SolidBrush ? ((SolidBrush)GetSurface().GetDefaultBrush()).Color : Color.Empty;
		return result;
	}

	public string GetHyperlinkUrl()
	{
		// Null when no hyperlink is set; otherwise formats the rendering intent of the stored
		// transform.
		string result = hyperlink == null ? null : ColorIntentConverter.FormatIntent(hyperlink.GetRenderingIntent());
		return result;
	}

	public void SetHyperlink(ColorTransform5 value)
	{
		hyperlink = value;
	}

	public ColorSpace4 GetColorSpace()
	{
		ColorSpace4 result = colorSpace;
		return result;
	}

	public ColorTransform5 GetHyperlink()
	{
		ColorTransform5 result = hyperlink;
		return result;
	}

	public Brush GetBrush()
	{
		// Reads the surface brush, not the brush field; in pattern mode the two differ.
		Brush result = GetSurface().GetDefaultBrush();
		return result;
	}

	public ArrayNode GetStrokes()
	{
		ArrayNode result = strokes;
		return result;
	}

	public void SetStrokes(ArrayNode value)
	{
		strokes = value;
	}

	public ArrayNode GetClips()
	{
		ArrayNode result = clips;
		return result;
	}

	public void SetClips(ArrayNode value)
	{
		clips = value;
	}

	public float GetOpacity()
	{
		float result = opacity;
		return result;
	}

	public void SetOpacity(float value)
	{
		opacity = value;
	}

	public GraphicsElement GetSurface()
	{
		GraphicsElement result = surface;
		return result;
	}

	public void SetSurface(GraphicsElement value)
	{
		surface = value;
	}

	public DefaultStyleMap GetTextOptions()
	{
		DefaultStyleMap result = textOptions;

		return result;
	}

	public bool IsDeferred()
	{
		bool result = isDeferred;

		return result;
	}

	public long GetStamp()
	{
		long result = stamp;

		return result;
	}

	public void SetStamp(long value)
	{
		stamp = value;
	}
	
	[SpecialName]
	public override string GetDescription()
	{
		return StringDecoder2.DecodeString(1580227975);
	}

	/// <summary>
	/// Hashing and Equals both key on the surface reference, so they agree with each other.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = GetSurface().GetHashCode();
		return hash;
	}

	public override bool Equals(object other)
	{
		bool equal = other is DrawingState ? GetSurface() == ((DrawingState)other).GetSurface() : false;
		return equal;
	}

	public override object Clone()
	{
		return null;
	}

	public override string GetSummary()
	{
		// Delegates to ToString, which wraps the inherited label between two copies of the same
		// decoded text.
		string summary = ToString();
		return summary;
	}

	/// <summary>
	///  Retrieves a string representation of the object.
	///  </summary>
	///  <returns>A string representation of the object.</returns>
	public override string ToString()
	{
		string text = StringDecoder2.DecodeString(1580423844) + label + StringDecoder2.DecodeString(1580423844);
		return text;
	}
}
