/*
 * Holds one drawing state and mirrors every change into a DrawingElement target: the page size,
 * the accumulated transform and the last transform step, the current and clip paths, the stroke
 * settings, the fill brush or pattern source, resources and several lists. Stroke setters store a
 * value and then rebuild the target's pen through UpdatePen. Transform calls update the stored
 * matrices and the target, and map the current path by the inverse of the step. SetPendingClip
 * stores a span that the next DrawPath(PathBuilder), ApplyClip(PathBuilder) or DrawImage uses and
 * then clears. CopyTo, CloneElement and CloneDeep copy the state with different sharing rules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

/// <summary>
/// Equals and GetHashCode look only at the graphics target, so two states with the same target
/// compare equal whatever their other fields hold.
/// </summary>
internal sealed class CanvasState2 : AttributeBase
{
	/// <summary>
	/// Read and written only through GetStamp and SetStamp; neither copy method carries it over.
	/// </summary>
	private long stamp;

	private SizeF size;

	private DrawingElement graphicsTarget;

	/// <summary>
	/// Accumulated transform. Reset sets it to identity, and Translate, Rotate and Scale prepend
	/// their step to it, as the GDI+ Matrix methods do by default.
	/// </summary>
	private Matrix transform;

	/// <summary>
	/// Only the most recent transform step, not the total. It stays null until a transform call,
	/// and FillWithPattern clones it without a null check, so such a call must come first.
	/// </summary>
	private Matrix pendingTransform;

	/// <summary>
	/// Every transform call maps this path by the inverse of its step, and RestoreClip and
	/// FillWithPattern can replace it with a copy of clipPath.
	/// </summary>
	private PathBuilder currentPath;

	/// <summary>
	/// Built by CreateClipPath as the page rectangle mapped by the inverse of transform, or set
	/// directly through SetClipPath.
	/// </summary>
	private PathBuilder clipPath;

	private float strokeWidth;

	private System.Drawing.Drawing2D.LineCap strokeCap;

	private System.Drawing.Drawing2D.LineJoin strokeJoin;

	private float miterLimit;

	private float[] dashPattern;

	private float dashOffset;

	private ConfigSection resources;

	/// <summary>
	/// Starts at 0.5 and is passed as the second argument to PathBuilder.Flatten.
	/// </summary>
	private double dpi;

	private ValueList3 effects;

	private ValueList3 filters;

	private ValueList3 markers;

	private AnnotationSet annotations;

	/// <summary>
	/// Nothing here assigns it except SetOpacity, so a new state reads 0.
	/// </summary>
	private float opacity;

	private ColorDescriptor symbols;

	private string styleName = StringTable5.Lookup(-844685079);

	/// <summary>
	/// Last brush given to SetFillBrush. In pattern mode it is the 1×1 TextureBrush whose Transform
	/// supplies the angle in CreatePatternBrush.
	/// </summary>
	private Brush fillBrush;

	/// <summary>
	/// When non-null, DrawPath(EvalStack) and FillTextured build a fresh texture brush from it,
	/// sized to the area being painted.
	/// </summary>
	private BrushSourceBase patternSource;

	private ColorTransform resourceLink;

	/// <summary>
	/// One-shot target. DrawPath(PathBuilder) and ApplyClip(PathBuilder) need a TaggedItem and
	/// DrawImage needs a GlyphShape, or they throw InvalidOperationException.
	/// </summary>
	private TextSpan pendingClip;

	protected bool isNested;

	/// <summary>
	/// graphicsTarget is assigned before Initialize because Initialize and Reset read it through
	/// GetGraphicsTarget.
	/// </summary>
	public CanvasState2(DrawingElement target, SizeF pageSize, bool nested)
		: base(StringTable5.Lookup(-845028961), true)
	{
		size = pageSize;
		graphicsTarget = target;
		isNested = nested;
		Initialize();
	}

	/// <summary>
	/// Leaves every state field at its default. CloneElement and CloneDeep fill it in right after
	/// construction.
	/// </summary>
	private CanvasState2(bool nested)
		: base(StringTable5.Lookup(-845028961), true)
	{
		isNested = nested;
	}

	/// <summary>
	/// Builds the resources from the target's current effect, which must be a FontInstance or the
	/// cast throws. It then creates the three lists, disables them, and finishes with Reset and a
	/// fresh annotation set.
	/// </summary>
	private void Initialize()
	{
		resources = new FontMap(new TransformedFont(((FontInstance)GetGraphicsTarget().GetEffect()).GetFontHandle()), StringTable5.Lookup(-845040551), (ArrayNode)null, (ConfigSection)null, (ConfigSection)null, (string)null, -1, isNested);
		dpi = 0.5;
		effects = new ValueList3(new DocumentItem[0], isNested);
		effects.Disable();
		filters = new ValueList3(0, isNested);
		filters.Disable();
		markers = new ValueList3(0, isNested);
		markers.Disable();
		resourceLink = KeyFactory.FromName(StringTable5.Lookup(-845030916));
		Reset();
		annotations = new AnnotationSet();
	}

	/// <summary>
	/// Restores the default graphics state: identity transform, a new current path, a clip covering
	/// the page, solid black fill, width 1, flat caps, miter joins, miter limit 10 and no dashes.
	/// Resources, lists, style name and pendingTransform are left as they are.
	/// </summary>
	public void Reset()
	{
		// Set first because CreatePath and CreateClipPath both read transform.
		transform = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
		CreatePath();
		CreateClipPath();
		SetFillBrush(Color.Black);
		strokeWidth = 1f;
		strokeCap = System.Drawing.Drawing2D.LineCap.Flat;
		strokeJoin = System.Drawing.Drawing2D.LineJoin.Miter;
		miterLimit = 10f;
		dashPattern = null;
		dashOffset = 0f;
		UpdatePen();
	}

	public void Reset(Size newSize)
	{
		// The size must change before Reset because CreateClipPath builds the page rectangle from
		// it.
		size = new SizeF(newSize.Width, newSize.Height);
		graphicsTarget.SetDimensions(newSize);
		Reset();
	}

	/// <summary>
	/// Swaps the graphics target for an ImageCanvas drawing into a new 32-bit ARGB bitmap, and
	/// returns that bitmap so the caller can read what gets drawn.
	/// </summary>
	public System.Drawing.Image CreateBitmap(int width, int height)
	{
		Bitmap result = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		// Read before the swap, since afterwards GetGraphicsTarget returns the new canvas.
		bool smoothingMode = GetGraphicsTarget().CanEdit();
		graphicsTarget = new ImageCanvas(Graphics.FromImage(result), result);
		((ImageCanvas)graphicsTarget).SetVisible2(smoothingMode);
		return result;
	}

	/// <summary>
	/// Fills the whole page rectangle, from 0,0 to the page width and height, with the target's
	/// tint, then puts a clone of the previous fill brush back.
	/// </summary>
	public void PaintBackground()
	{
		Brush brush = (Brush)GetFillBrush().Clone();
		SetFillBrush(GetGraphicsTarget().GetTint());
		RectangleF rect = new RectangleF(0f, 0f, size.Width, size.Height);
		GetGraphicsTarget().FillRectangle(rect.X, rect.Y, rect.Width, rect.Height);
		SetFillBrush(brush);
	}

	/// <summary>
	/// Shares resources, resourceLink and patternSource with the target. The path, clip, dashes and
	/// lists are copied. opacity, stamp and pendingClip keep the target's own values, and so does
	/// fillBrush unless a pattern is set.
	/// </summary>
	public void CopyTo(CanvasState2 target)
	{
		target.size = size;
		target.graphicsTarget = graphicsTarget.Duplicate();
		target.transform = transform.Clone();
		if (pendingTransform != null)
		{
			target.pendingTransform = pendingTransform.Clone();
		}
		target.currentPath = (PathBuilder)currentPath.Clone();
		target.clipPath = ((clipPath == null) ? null : ((PathBuilder)clipPath.Clone()));
		target.strokeWidth = strokeWidth;
		target.strokeCap = strokeCap;
		target.strokeJoin = strokeJoin;
		target.miterLimit = miterLimit;
		if (dashPattern == null)
		{
			target.dashPattern = null;
		}
		else
		{
			// The target gets its own array, so the two states do not share one dash array.
			target.dashPattern = new float[dashPattern.Length];
			Array.Copy(dashPattern, 0, target.dashPattern, 0, dashPattern.Length);
		}
		target.dashOffset = dashOffset;
		target.resources = resources;
		target.dpi = dpi;
		target.effects = (ValueList3)effects.DeepClone();
		target.filters = (ValueList3)filters.DeepClone();
		target.markers = (ValueList3)markers.DeepClone();
		target.annotations = new AnnotationSet();
		annotations.CopyTo(target.annotations);
		target.styleName = styleName;
		if (symbols != null)
		{
			target.symbols = (ColorDescriptor)symbols.CreateInstance();
		}
		// When this state has no link, the target keeps the one it already had.
		if (resourceLink != null)
		{
			target.resourceLink = resourceLink;
		}
		target.patternSource = patternSource;
		if (patternSource != null)
		{
			// Only pattern mode needs this field, because CreatePatternBrush reads the angle from
			// it.
			target.fillBrush = fillBrush;
		}
	}

	/// <summary>
	/// Built on the bare private constructor, so fields CopyTo skips keep their defaults in the
	/// clone: opacity 0, stamp 0, no pending clip, and fillBrush null unless a pattern is set.
	/// </summary>
	public override DocumentItem CloneElement()
	{
		CanvasState2 clone = new CanvasState2(isNested);
		CopyTo(clone);
		return clone;
	}

	/// <summary>
	/// Differs from CopyTo in these ways: resources are copied entry by entry into a new section
	/// instead of shared, the lists come from CreateLayout(deep), fillBrush is always copied, and
	/// resourceLink is rebuilt from its name through KeyFactory.
	/// </summary>
	public AttributeBase CloneDeep(bool deep)
	{
		CanvasState2 clone = new CanvasState2(isNested);
		clone.size = size;
		clone.graphicsTarget = graphicsTarget.Duplicate();
		clone.transform = transform.Clone();
		if (pendingTransform != null)
		{
			clone.pendingTransform = pendingTransform.Clone();
		}
		clone.currentPath = (PathBuilder)currentPath.Clone();
		clone.clipPath = ((clipPath == null) ? null : ((PathBuilder)clipPath.Clone()));
		clone.strokeWidth = strokeWidth;
		clone.strokeCap = strokeCap;
		clone.strokeJoin = strokeJoin;
		clone.miterLimit = miterLimit;
		if (dashPattern == null)
		{
			clone.dashPattern = null;
		}
		else
		{
			clone.dashPattern = new float[dashPattern.Length];
			Array.Copy(dashPattern, 0, clone.dashPattern, 0, dashPattern.Length);
		}
		clone.dashOffset = dashOffset;
		clone.resources = new ConfigSection(isNested);
		resources.CopyEntriesTo(clone.resources);
		clone.dpi = dpi;
		clone.effects = (ValueList3)effects.CreateLayout(deep);
		clone.filters = (ValueList3)filters.CreateLayout(deep);
		clone.markers = (ValueList3)markers.CreateLayout(deep);
		clone.annotations = new AnnotationSet();
		annotations.CopyTo(clone.annotations);
		clone.patternSource = patternSource;
		clone.fillBrush = fillBrush;
		clone.styleName = styleName;
		if (symbols != null)
		{
			clone.symbols = (ColorDescriptor)symbols.CreateInstance();
		}
		if (resourceLink != null)
		{
			clone.resourceLink = KeyFactory.FromName(resourceLink.GetName());
		}
		return clone;
	}

	public CanvasState2 CopyInstance()
	{
		return (CanvasState2)CloneElement();
	}

	public void Flush()
	{
		GetGraphicsTarget().BeginClip();
	}

	/// <summary>
	/// A new Pen is built from all stroke fields on every change and handed to the target, so there
	/// is no partial update.
	/// </summary>
	private void UpdatePen()
	{
		Pen pen = new Pen(Color.Black, strokeWidth);
		pen.StartCap = strokeCap;
		pen.EndCap = strokeCap;
		pen.LineJoin = strokeJoin;
		pen.MiterLimit = miterLimit;
		// A null or empty array means a solid line.
		if (dashPattern != null && dashPattern.Length != 0)
		{
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
			pen.DashPattern = dashPattern;
			pen.DashOffset = dashOffset;
			// GDI+ numbers LineCap as Flat 0, Square 1, Round 2 and DashCap as Flat 0, Round 2,
			// Triangle 3. A direct cast works for Flat and Round, but Square would become 1, which
			// is not a DashCap value, so it maps to Flat instead.
			if (strokeCap == System.Drawing.Drawing2D.LineCap.Square)
			{
				pen.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
			}
			else
			{
				pen.DashCap = (System.Drawing.Drawing2D.DashCap)strokeCap;
			}
		}
		GetGraphicsTarget().SetOutlinePen(pen);
	}

	public Pen GetPen()
	{
		return GetGraphicsTarget().GetOutlinePen();
	}

	/// <summary>
	/// With no pattern the current path is filled with whatever the target already holds. With a
	/// pattern, an empty path draws nothing; otherwise a texture brush is made over the path's
	/// extended bounds and set straight on the target, so patternSource stays in place. If the
	/// source yields no brush, nothing is drawn.
	/// </summary>
	public void DrawPath(EvalStack stack)
	{
		if (patternSource == null)
		{
			DrawPath(currentPath);
			return;
		}
		if (currentPath.GetPath().PointCount != 0)
		{
			TextureBrush textureBrush = CreatePatternBrush(stack, currentPath.GetExtendedBounds());
			if (textureBrush != null)
			{
				GetGraphicsTarget().SetFill(textureBrush);
				DrawPath(currentPath);
			}
		}
	}

	/// <summary>
	/// Takes the rotation from fillBrush's transform as atan2(m12, m11) in degrees, rounded. For
	/// example, elements 0, 1, -1, 0 give atan2(1, 0) = π/2, which times 180/π is 90. fillBrush
	/// must be a TextureBrush here.
	/// </summary>
	private TextureBrush CreatePatternBrush(EvalStack stack, RectangleF bounds)
	{
		TextureBrush textureBrush = (TextureBrush)fillBrush;
		Matrix brushTransform = textureBrush.Transform;
		float num = (float)Math.Round((float)Math.Atan2(brushTransform.Elements[1], brushTransform.Elements[0]) * 57.29577951308232);
		textureBrush = patternSource.CreateBrush(bounds, GetGraphicsTarget().CanEdit(), num, stack);
		if (textureBrush != null)
		{
			Matrix transform2 = textureBrush.Transform;
			textureBrush.Transform = transform2;
			return textureBrush;
		}
		return null;
	}

	public void ApplyClip()
	{
		ApplyClip(currentPath);
	}

	/// <summary>
	/// Replaces the current path in place with its outline under the target's pen.
	/// </summary>
	public void ApplyPen()
	{
		currentPath.Widen(GetGraphicsTarget().GetOutlinePen());
	}

	/// <summary>
	/// Works only when a resource integer equals 1; otherwise it returns null. The glyph key is
	/// picked by index from a resource array, the font reference is looked up in the resources or
	/// else in a nested section, and the glyph's path is built at 0,0.
	/// </summary>
	public System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(int index, float x, float y)
	{
		if (resources.GetInt(StringTable5.Lookup(-844776370)) == 1)
		{
			NamedKey key = resources.GetArray(StringTable5.Lookup(-844877449)).GetString(index);
			DocumentItem glyph = resources.GetNode(StringTable5.Lookup(-844877348)).GetEntry(key);
			ConfigSection section = resources;
			FontReference2 fontReference = section.GetEntryByName(StringTable5.Lookup(-845041637)) as FontReference2;
			if (fontReference == null)
			{
				section = section.GetEntryByName(StringTable5.Lookup(-845032113)) as ConfigSection;
				if (section != null)
				{
					fontReference = section.GetEntryByName(StringTable5.Lookup(-845041637)) as FontReference2;
				}
			}
			if (fontReference.GetTransformedFont() != null)
			{
				Font font = fontReference.GetTransformedFont().GetFont();
				if (font == null)
				{
					// The font is created once and cached on the TransformedFont. Its point size
					// is the descriptor size times element 3 of a section array; for example, 12 ×
					// 0.5 gives 6 points.
					float num = fontReference.GetTransformedFont().GetDescriptor().GetSize();
					float[] array = section.GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
					num *= array[3];
					font = new Font(fontReference.GetTransformedFont().GetDescriptor().GetFamily(), num, fontReference.GetTransformedFont().GetDescriptor().GetStyle(), GraphicsUnit.Point);
					fontReference.GetTransformedFont().SetFont(font);
				}
				return fontReference.GetTransformedFont().CreateGlyphPath(((GlyphCode)glyph).Separator(), 0f, 0f);
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Fills the path, despite the name. A pending clip first receives a copy of the path with all
	/// figures closed. The closing also changes the caller's path.
	/// </summary>
	public void DrawPath(PathBuilder path)
	{
		if (pendingClip != null)
		{
			if (!(pendingClip is TaggedItem))
			{
				throw new InvalidOperationException(StringTable5.Lookup(-845023532));
			}
			TaggedItem taggedItem = (TaggedItem)pendingClip;
			path.CloseAllFigures(true);
			taggedItem.SetExtraData((PathBuilder)path.Clone());
			pendingClip = null;
		}
		GetGraphicsTarget().FillPath(path.GetPath());
	}

	/// <summary>
	/// Strokes the path through the target's DrawPath. A pending clip receives the widened outline
	/// of the path, not the path itself.
	/// </summary>
	public void ApplyClip(PathBuilder path)
	{
		if (pendingClip != null)
		{
			if (!(pendingClip is TaggedItem))
			{
				throw new InvalidOperationException(StringTable5.Lookup(-845023606));
			}
			((TaggedItem)pendingClip).SetExtraData(WidenPath(path));
			pendingClip = null;
		}
		ApplyClip(path, null);
	}

	/// <summary>
	/// Widens a clone, so the caller's path keeps its original points.
	/// </summary>
	private PathBuilder WidenPath(PathBuilder path)
	{
		PathBuilder widened = (PathBuilder)path.Clone();
		widened.Widen(GetGraphicsTarget().GetOutlinePen());
		return widened;
	}

	/// <summary>
	/// With a pen transform, the path is mapped in place by that transform's inverse and stroked
	/// with a cloned pen carrying the transform. The target's original pen is put back afterwards
	/// so later strokes are unaffected.
	/// </summary>
	public void ApplyClip(PathBuilder path, Matrix penTransform)
	{
		PathBuilder target = path;
		if (penTransform != null)
		{
			Matrix matrix = penTransform.Clone();
			matrix.Invert();
			target.Transform(matrix);
			Pen original = GetGraphicsTarget().GetOutlinePen();
			Pen pen = (Pen)original.Clone();
			pen.Transform = penTransform;
			GetGraphicsTarget().SetOutlinePen(pen);
			GetGraphicsTarget().DrawPath(target.GetPath());
			GetGraphicsTarget().SetOutlinePen(original);
		}
		else
		{
			GetGraphicsTarget().DrawPath(target.GetPath());
		}
	}

	/// <summary>
	/// An empty current path is first replaced by a copy of the clip. The path is mapped by the
	/// inverse of the last transform step, and its bounds are turned into a square whose side is
	/// the larger side of those bounds rotated back by the step's angle. For example, a 100×20 box
	/// under a 90° step rotates to 20×100 and gives a 100×100 square at the original X and Y.
	/// </summary>
	public void FillWithPattern(BrushSourceBase source, EvalStack stack)
	{
		if (currentPath.GetPath().PointCount == 0)
		{
			currentPath = (PathBuilder)clipPath.Clone();
		}
		Matrix matrix = pendingTransform.Clone();
		matrix.Invert();
		currentPath.Transform(matrix);
		RectangleF rectangleF = currentPath.GetExtendedBounds();
		float radians = (float)Math.Atan2(pendingTransform.Elements[1], pendingTransform.Elements[0]);
		TextureBrush textureBrush = default(TextureBrush);
		float num = (float)Math.Round(radians * 57.29577951308232);
		TransformMatrix2 rotation = new TransformMatrix2();
		PointF center = new PointF(rectangleF.Left + rectangleF.Width / 2f, rectangleF.Top + rectangleF.Height / 2f);
		rotation.RotateAt(0f - radians, center, MatrixOrder.Prepend);
		RectangleF rectangleF2 = rotation.TransformBounds(rectangleF);
		rectangleF = new RectangleF(rectangleF.X, rectangleF.Y, Math.Max(rectangleF2.Width, rectangleF2.Height), Math.Max(rectangleF2.Width, rectangleF2.Height));
		textureBrush = source.CreateBrush(rectangleF, GetGraphicsTarget().CanEdit(), stack, num);
		if (textureBrush != null)
		{
			// SetFillBrush clears patternSource, so DrawPath(stack) takes its first branch and
			// fills the path with this brush as it is.
			SetFillBrush(textureBrush);
			DrawPath(stack);
		}
	}

	public void SetPendingClip(TextSpan span)
	{
		pendingClip = span;
	}

	public bool HasPendingClip()
	{
		return pendingClip != null;
	}

	/// <summary>
	/// Sets the target's effect, its matrix from a six-number resource array (or back to identity),
	/// and a rotated or normal blend depending on whether a resource integer equals 2. It caches
	/// the font as in GetGlyphPath and draws the single character. When the font reference has no
	/// transformed font, the text is drawn with the target's existing settings.
	/// </summary>
	public void DrawCharacter(GlyphInfo glyph, char character, float x, float y, EvalStack stack)
	{
		DrawingElement target = GetGraphicsTarget();
		ConfigSection section = resources;
		FontReference2 fontReference = section.GetEntryByName(StringTable5.Lookup(-845041637)) as FontReference2;
		if (fontReference == null)
		{
			section = section.GetEntryByName(StringTable5.Lookup(-845032113)) as ConfigSection;
			if (section != null)
			{
				fontReference = section.GetEntryByName(StringTable5.Lookup(-845041637)) as FontReference2;
			}
		}
		if (fontReference.GetTransformedFont() != null)
		{
			target.SetEffect(new FontInstance(section));
			DocumentItem entry = resources.GetEntryByName(StringTable5.Lookup(-845041468));
			if (entry != null)
			{
				float[] array = ((ArrayNode)entry).ToFloatArray();
				target.SetTransform(new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]));
			}
			else if (!target.GetTransform().IsIdentity)
			{
				target.SetTransform(new Matrix());
			}
			entry = resources.GetEntryByName(StringTable5.Lookup(-844877388));
			if (entry != null && resources.GetInt(StringTable5.Lookup(-844877388)) == 2)
			{
				target.SetBlend(BlendMode6.Rotated);
				target.SetRotation((float)resources.GetDouble(StringTable5.Lookup(-844877320)));
			}
			else
			{
				target.SetBlend(BlendMode6.Normal);
			}
			Font font = fontReference.GetTransformedFont().GetFont();
			if (font == null)
			{
				float num = fontReference.GetTransformedFont().GetDescriptor().GetSize();
				float[] array2 = section.GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
				num *= array2[3];
				font = new Font(fontReference.GetTransformedFont().GetDescriptor().GetFamily(), num, fontReference.GetTransformedFont().GetDescriptor().GetStyle(), GraphicsUnit.Point);
				fontReference.GetTransformedFont().SetFont(font);
			}
		}
		string text = new string(new char[1] { character });
		target.DrawText(text, x, y);
	}

	/// <summary>
	/// Same setup as DrawCharacter, except the whole string is drawn in one call.
	/// </summary>
	public void DrawString(GlyphInfo glyph, string text, float x, float y, EvalStack stack)
	{
		DrawingElement target = GetGraphicsTarget();
		ConfigSection section = resources;
		FontReference2 fontReference = section.GetEntryByName(StringTable5.Lookup(-845041637)) as FontReference2;
		if (fontReference == null)
		{
			section = section.GetEntryByName(StringTable5.Lookup(-845032113)) as ConfigSection;
			if (section != null)
			{
				fontReference = section.GetEntryByName(StringTable5.Lookup(-845041637)) as FontReference2;
			}
		}
		if (fontReference.GetTransformedFont() != null)
		{
			target.SetEffect(new FontInstance(section));
			DocumentItem entry = resources.GetEntryByName(StringTable5.Lookup(-845041468));
			if (entry != null)
			{
				float[] array = ((ArrayNode)entry).ToFloatArray();
				target.SetTransform(new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]));
			}
			else if (!target.GetTransform().IsIdentity)
			{
				target.SetTransform(new Matrix());
			}
			entry = resources.GetEntryByName(StringTable5.Lookup(-844877388));
			if (entry != null && resources.GetInt(StringTable5.Lookup(-844877388)) == 2)
			{
				target.SetBlend(BlendMode6.Rotated);
				target.SetRotation((float)resources.GetDouble(StringTable5.Lookup(-844877320)));
			}
			else
			{
				target.SetBlend(BlendMode6.Normal);
			}
			Font font = fontReference.GetTransformedFont().GetFont();
			if (font == null)
			{
				float num = fontReference.GetTransformedFont().GetDescriptor().GetSize();
				float[] array2 = section.GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
				num *= array2[3];
				font = new Font(fontReference.GetTransformedFont().GetDescriptor().GetFamily(), num, fontReference.GetTransformedFont().GetDescriptor().GetStyle(), GraphicsUnit.Point);
				fontReference.GetTransformedFont().SetFont(font);
			}
		}
		target.DrawText(text, x, y);
	}

	/// <summary>
	/// Does nothing without a pattern or when the bounds are all zero.
	/// </summary>
	public void FillTextured(RectangleF bounds, EvalStack stack)
	{
		if (patternSource == null || bounds == Rectangle.Empty)
		{
			return;
		}
		TextureBrush textureBrush = CreatePatternBrush(stack, bounds);
		if (textureBrush != null)
		{
			// Undoes the state's scale and offset on the brush and flips Y. For example, with
			// transform scale 2 and offset 10,20 and a brush offset of 30,40, the result is 0.5,
			// 0, 0, -0.5, 10, 10.
			textureBrush.Transform = new Matrix(1f / transform.Elements[0], 0f, 0f, -1f / transform.Elements[3], (textureBrush.Transform.Elements[4] - transform.Elements[4]) / transform.Elements[0], (textureBrush.Transform.Elements[5] - transform.Elements[5]) / transform.Elements[3]);
			GetGraphicsTarget().SetFill(textureBrush);
		}
	}

	/// <summary>
	/// Both branches draw with the inverse of a clone of matrix, so the caller's matrix is not
	/// changed. With a pending clip, the GlyphShape first stores the image, the span's separator as
	/// the image tag, and the matrix.
	/// </summary>
	public void DrawImage(Bitmap image, Matrix matrix)
	{
		if (pendingClip != null)
		{
			if (!(pendingClip is GlyphShape))
			{
				throw new InvalidOperationException(StringTable5.Lookup(-845023409));
			}
			GlyphShape shape = (GlyphShape)pendingClip;
			shape.SetIcon(image);
			shape.GetIcon().Tag = pendingClip.Separator();
			shape.SetTransform(matrix);
			DrawTaggedImage(shape.Separator(), shape.GetLabel(), image, matrix);
			pendingClip = null;
		}
		else
		{
			DrawingElement target = GetGraphicsTarget();
			Matrix inverse = matrix.Clone();
			inverse.Invert();
			target.DrawImage2(image, inverse, Color.Empty);
		}
	}

	public void DrawTaggedImage(object tag, string label, Bitmap image, Matrix matrix)
	{
		DrawingElement target = GetGraphicsTarget();
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		target.DrawTagged(tag, label, image, inverse);
	}

	public PointF? GetCurrentPoint()
	{
		if (currentPath != null)
		{
			return currentPath.TryGetCurrentPoint();
		}
		return null;
	}

	/// <summary>
	/// The current path moves by -dx,-dy, the transform and the target take the offset, and
	/// pendingTransform becomes just this translation.
	/// </summary>
	public void Translate(double dx, double dy)
	{
		Matrix matrix = new Matrix(1f, 0f, 0f, 1f, (float)(0.0 - dx), (float)(0.0 - dy));
		currentPath.Transform(matrix);
		transform.Translate((float)dx, (float)dy);
		pendingTransform = new Matrix(1f, 0f, 0f, 1f, (float)dx, (float)dy);
		GetGraphicsTarget().MoveTo(dx, dy);
	}

	/// <summary>
	/// Matrix.Rotate takes degrees while the target takes radians, so the angle is scaled by π/180;
	/// 90 becomes about 1.5708.
	/// </summary>
	public void Rotate(float angle)
	{
		Matrix matrix = new Matrix();
		matrix.Rotate(0f - angle);
		currentPath.Transform(matrix);
		transform.Rotate(angle);
		pendingTransform = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
		pendingTransform.Rotate(angle);
		GetGraphicsTarget().Rotate(angle * 0.017453292519943295);
	}

	/// <summary>
	/// The path is scaled by 1/sx and 1/sy, so a zero factor produces infinite coordinates. The
	/// target gets sx and sy through LineTo.
	/// </summary>
	public void Scale(double sx, double sy)
	{
		Matrix matrix = new Matrix((float)(1.0 / sx), 0f, 0f, (float)(1.0 / sy), 0f, 0f);
		currentPath.Transform(matrix);
		transform.Scale((float)sx, (float)sy);
		pendingTransform = new Matrix((float)sx, 0f, 0f, (float)sy, 0f, 0f);
		GetGraphicsTarget().LineTo(sx, sy);
	}

	/// <summary>
	/// Unlike MultiplyTransform, this replaces transform with matrix instead of composing the two.
	/// The path is mapped by the old transform and then by the inverse of matrix, since Multiply
	/// prepends by default.
	/// </summary>
	public void ConcatTransform(Matrix matrix)
	{
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		inverse.Multiply(transform);
		currentPath.Transform(inverse);
		GetGraphicsTarget().ApplyMatrix(matrix);
		transform = matrix.Clone();
		pendingTransform = matrix.Clone();
	}

	/// <summary>
	/// Returns a clone, so callers cannot change the stored matrix.
	/// </summary>
	public Matrix GetTransform()
	{
		return transform.Clone();
	}

	public Matrix GetPendingTransform()
	{
		return pendingTransform.Clone();
	}

	public void MultiplyTransform(Matrix matrix)
	{
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		currentPath.Transform(inverse);
		GetGraphicsTarget().MultiplyTransform(matrix);
		transform.Multiply(matrix);
		pendingTransform = matrix.Clone();
	}

	public PathBuilder GetCurrentPath()
	{
		return currentPath;
	}

	public void SetCurrentPath(PathBuilder path)
	{
		currentPath = path;
	}

	/// <summary>
	/// Replaces the current path. The new path is also kept by reference, so later transform calls
	/// change the object the caller received.
	/// </summary>
	public PathBuilder CreatePath()
	{
		currentPath = new PathBuilder();
		currentPath.Transform(transform);
		return currentPath;
	}

	/// <summary>
	/// The page size is truncated to whole units; 595.3 becomes 595. The rectangle is mapped by the
	/// inverse of the transform, between clearing the target's path and closing it.
	/// </summary>
	public void CreateClipPath()
	{
		GetGraphicsTarget().AddPath(null);
		Matrix matrix = transform.Clone();
		matrix.Invert();
		Rectangle rect = new Rectangle(0, 0, (int)size.Width, (int)size.Height);
		clipPath = new PathBuilder();
		clipPath.AddRectangle(rect);
		clipPath.Transform(matrix);
		GetGraphicsTarget().ClosePath();
	}

	/// <summary>
	/// The path is stored by reference, and a null path clears the target's path.
	/// </summary>
	public void SetClipPath(PathBuilder path)
	{
		clipPath = path;
		if (path != null)
		{
			GetGraphicsTarget().AddPath(clipPath.GetPath());
		}
		else
		{
			GetGraphicsTarget().AddPath(null);
		}
	}

	public void RestoreClip()
	{
		currentPath = (PathBuilder)clipPath.Clone();
	}

	public void SetStrokeWidth(double width)
	{
		strokeWidth = (float)width;
		UpdatePen();
	}

	public double GetStrokeWidth()
	{
		return strokeWidth;
	}

	public float GetDashOffset()
	{
		return dashOffset;
	}

	/// <summary>
	/// Returns the stored array itself, not a copy.
	/// </summary>
	public float[] GetDashPattern()
	{
		return dashPattern;
	}

	/// <summary>
	/// pattern must not be null. An empty array turns dashing off and resets the offset to 0.
	/// </summary>
	public void SetDashPattern(float[] pattern, float offset)
	{
		if (pattern.Length == 0)
		{
			dashPattern = null;
			dashOffset = 0f;
		}
		else
		{
			dashPattern = NormalizeDashPattern(pattern);
			dashOffset = offset;
		}
		UpdatePen();
	}

	/// <summary>
	/// Only two-element patterns are changed, and the caller's array is edited in place: 0 becomes
	/// 0.001, so [0, 3] turns into [0.001, 3]. GDI+ Pen.DashPattern does not accept zero entries.
	/// </summary>
	private static float[] NormalizeDashPattern(float[] pattern)
	{
		if (pattern.Length == 2)
		{
			if (pattern[0] == 0f)
			{
				pattern[0] = 0.001f;
			}
			if (pattern[1] == 0f)
			{
				pattern[1] = 0.001f;
			}
		}
		return pattern;
	}

	public System.Drawing.Drawing2D.LineCap GetStrokeCap()
	{
		return strokeCap;
	}

	public void SetStrokeCap(System.Drawing.Drawing2D.LineCap cap)
	{
		strokeCap = cap;
		UpdatePen();
	}

	/// <summary>
	/// 0 maps to Flat, 1 to Round, and every other value, negatives included, to Square.
	/// </summary>
	internal static System.Drawing.Drawing2D.LineCap ToLineCap(int value)
	{
		if (value == 0)
		{
			return System.Drawing.Drawing2D.LineCap.Flat;
		}
		else if (value == 1)
		{
			return System.Drawing.Drawing2D.LineCap.Round;
		}
		else
			return System.Drawing.Drawing2D.LineCap.Square;
	}

	public System.Drawing.Drawing2D.LineJoin GetStrokeJoin()
	{
		return strokeJoin;
	}

	public void SetStrokeJoin(System.Drawing.Drawing2D.LineJoin join)
	{
		strokeJoin = join;
		UpdatePen();
	}

	/// <summary>
	/// 0 maps to Miter, 1 to Round, and every other value to Bevel.
	/// </summary>
	internal static System.Drawing.Drawing2D.LineJoin ToLineJoin(int value)
	{
		if (value == 0)
		{
			return System.Drawing.Drawing2D.LineJoin.Miter;
		}
		else if (value == 1)
		{
			return System.Drawing.Drawing2D.LineJoin.Round;
		}
		else
			return System.Drawing.Drawing2D.LineJoin.Bevel;
	}

	public float GetMiterLimit()
	{
		return miterLimit;
	}

	public void SetMiterLimit(float limit)
	{
		miterLimit = limit;
		UpdatePen();
	}

	/// <summary>
	/// Visiting pushes the state itself onto the stack and always reports success.
	/// </summary>
	public override bool Accept(EvalStack stack)
	{
		stack.Push(this);
		return true;
	}

	public ConfigSection GetResources()
	{
		return resources;
	}

	public void SetResources(ConfigSection section)
	{
		resources = section;
	}

	public double GetDpi()
	{
		return dpi;
	}

	public void SetDpi(double value)
	{
		dpi = value;
	}

	public void Flatten()
	{
		currentPath.Flatten(new Matrix(), (float)dpi);
	}

	public ValueList3 GetEffects()
	{
		return effects;
	}

	public void SetEffects(ValueList3 list)
	{
		effects = list;
	}

	/// <summary>
	/// Sets the brush on the target and leaves pattern mode.
	/// </summary>
	public void SetFillBrush(Brush brush)
	{
		GetGraphicsTarget().SetFill(brush);
		patternSource = null;
		fillBrush = brush;
	}

	/// <summary>
	/// Pattern mode is chosen only when patterns is non-empty, brush is a TextureBrush with a 1×1
	/// image, and the first entry is a PatternHost. In that case the target's fill is left
	/// untouched. A 2×2 texture, for example, falls through to a plain fill.
	/// </summary>
	public void SetFillBrush(Brush brush, object[] patterns)
	{
		if (patterns != null && patterns.Length != 0)
		{
			TextureBrush textureBrush = (TextureBrush)brush;
			if (textureBrush.Image.Width == 1 && textureBrush.Image.Height == 1 && patterns[0] is PatternHost)
			{
				patternSource = (BrushSourceBase)((PatternHost)patterns[0]).GetPattern();
				fillBrush = textureBrush;
				return;
			}
		}
		patternSource = null;
		SetFillBrush(brush);
	}

	public void SetFillBrush(Color color)
	{
		SetFillBrush((Brush)new SolidBrush(color));
	}

	public string GetStyleName()
	{
		return styleName;
	}

	/// <summary>
	/// Every path returns true. The first group of names (three exact matches and one substring)
	/// builds symbols from the operands. A name outside the accepted set, with no symbols built, is
	/// replaced by one fixed name. Otherwise the name is stored, and symbols are cleared unless it
	/// belongs to the first group.
	/// </summary>
	public bool SetStyleName(string name, DocumentItem[] operands)
	{
		bool flag = false;
		if (name.Equals(StringTable5.Lookup(-845087210)) || name.Equals(StringTable5.Lookup(-845035431)) || name.Equals(StringTable5.Lookup(-845035433)) || name.Contains(StringTable5.Lookup(-845023365)))
		{
			symbols = ColorDescriptor.Create(operands);
			if (symbols != null)
			{
				flag = true;
			}
		}
		if (!(name.Equals(StringTable5.Lookup(-844685079)) || name.Equals(StringTable5.Lookup(-844685064)) || name.Equals(StringTable5.Lookup(-844685094)) || name.Equals(StringTable5.Lookup(-845087208)) || flag))
		{
			styleName = StringTable5.Lookup(-844685064);
			return true;
		}
		styleName = name;
		if (!styleName.Equals(StringTable5.Lookup(-845087210)) && !styleName.Equals(StringTable5.Lookup(-845035431)) && !styleName.Equals(StringTable5.Lookup(-845035433)) && !name.Contains(StringTable5.Lookup(-845023365)))
		{
			symbols = null;
		}
		return true;
	}

	/// <summary>
	/// Returns Color.Empty unless the target's fill is a SolidBrush.
	/// </summary>
	public Color GetFillColor()
	{
		if (GetGraphicsTarget().GetFill() is SolidBrush)
		{
			return ((SolidBrush)GetGraphicsTarget().GetFill()).Color;
		}
		return Color.Empty;
	}

	public string GetResourceName()
	{
		if (resourceLink != null)
		{
			return KeyFactory.ToName(resourceLink.GetName());
		}
		return null;
	}

	public void SetResourceLink(ColorTransform link)
	{
		resourceLink = link;
	}

	public ColorDescriptor GetSymbols()
	{
		return symbols;
	}

	public ColorTransform GetResourceLink()
	{
		return resourceLink;
	}

	/// <summary>
	/// Reads the target's fill rather than fillBrush, so in pattern mode it does not return the 1×1
	/// texture.
	/// </summary>
	public Brush GetFillBrush()
	{
		return GetGraphicsTarget().GetFill();
	}

	public ValueList3 GetFilters()
	{
		return filters;
	}

	public void SetFilters(ValueList3 list)
	{
		filters = list;
	}

	public ValueList3 GetMarkers()
	{
		return markers;
	}

	public void SetMarkers(ValueList3 list)
	{
		markers = list;
	}

	public float GetOpacity()
	{
		return opacity;
	}

	public void SetOpacity(float value)
	{
		opacity = value;
	}

	public DrawingElement GetGraphicsTarget()
	{
		return graphicsTarget;
	}

	public void SetGraphicsTarget(DrawingElement target)
	{
		graphicsTarget = target;
	}

	public AnnotationSet GetAnnotations()
	{
		return annotations;
	}

	public bool IsNested()
	{
		return isNested;
	}

	public long GetStamp()
	{
		return stamp;
	}

	public void SetStamp(long value)
	{
		stamp = value;
	}

	public override string GetKind()
	{
		return StringTable5.Lookup(-845023476);
	}

	public override int GetHashCode()
	{
		return GetGraphicsTarget().GetHashCode();
	}

	public override bool Equals(object other)
	{
		object obj = other;
		if (obj is CanvasState2)
		{
			return GetGraphicsTarget() == ((CanvasState2)obj).GetGraphicsTarget();
		}
		return false;
	}

	public override object Clone()
	{
		return null;
	}

	public override string ToText()
	{
		return this.ToString();
	}

	public override string ToString()
	{
		// The label is wrapped with the same looked-up string on both sides.
		return StringTable5.Lookup(-844955915) + Label + StringTable5.Lookup(-844955915);
	}
}
