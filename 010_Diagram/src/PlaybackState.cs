/*
 * Holds the current drawing state while graphics records are played back: colors, fill mode, text
 * alignment, the current line, fill and font records, and the user and base transforms. Pens,
 * brushes and the two text measurers are created lazily from those records. They are dropped
 * whenever their record or a setting they depend on changes, so the next getter rebuilds them. The
 * base transform maps the current unit mode onto the tracker's bounds and is built only on demand.
 * GetCombinedTransform puts the user transform in front of it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PlaybackState
{
	private TextMeasurer measurer;

	private readonly GraphicsStateTracker tracker;

	private RectangleF bounds;

	private EnumKind fillMode;

	private CharsetKind units;

	private Color fillColor;

	private Color lineColor;

	private AimKind alignFlags;

	private int charSpacing;

	private FillMode2 winding;

	private LineStyle3 lineStyle;

	private CornerStyle cornerStyle;

	private UInt16TypeKind lineKind;

	private StartArrow startArrow;

	private ShadowMode shadowMode;

	private ShadowStyle2 shadowStyle;

	private TextDirection textDirection;

	private EndArrow endArrow;

	private StylePayload payload;

	private int lineWeightLevel;

	private int lineJoinLevel;

	private Matrix userTransform;

	/// <summary>
	/// Built by GetBaseTransform only while null, so changes to units, bounds or sizes take effect
	/// only once UpdateBaseTransform runs again.
	/// </summary>
	private Matrix baseTransform;

	private BlankObject lineRecord;

	private FillStyle fillStyle;

	private FontRecord3 fontRecord;

	private Pen pen;

	private Brush brush;

	private TextMeasurer renderer;

	/// <summary>
	/// Kept square by ToSquare. Together with hasExplicitSize, which only SetSize turns on, it
	/// drives Isotropic scaling.
	/// </summary>
	private SizeF referenceSize;

	private bool hasExplicitSize;

	private float scaleX;

	private float scaleY;

	private uint[] sourceIds;

	internal PlaybackState(GraphicsStateTracker e)
	{
		tracker = e;
		ResetDefaults();
	}

	[ConditionalWrite(true)]
	internal void ApplyRecord(uint id)
	{
		IUnsignedValue record = tracker.GetCommands()[id];
		if (record == null)
		{
			throw new System.Exception(string.Format(StringTable.GetString2(-231461118), id, id));
		}
		switch (record.Context())
		{
		case RecordKind.Line:
			lineRecord = record as BlankObject;
			pen = null;
			break;
		case RecordKind.Fill:
			fillStyle = record as FillStyle;
			InvalidateBrush();
			break;
		case RecordKind.Text:
			fontRecord = record as FontRecord3;
			renderer = null;
			measurer = null;
			break;
		case RecordKind.TextBlockGouldenF:
		case RecordKind.TextBlockGouldenI:
			break;
		default:
			throw new System.InvalidOperationException(StringTable.GetString2(-231460875));
		}
	}

	internal void SetLocation(PointF e)
	{
		bounds.Location = e;
	}

	internal void SetSize(SizeF e)
	{
		bounds.Size = e;
		hasExplicitSize = true;
	}

	internal void SetReferenceSize(SizeF e)
	{
		referenceSize = ToSquare(e);
	}

	/// <summary>
	/// MemberwiseClone is shallow, so both matrices are cloned to keep transform edits on the copy
	/// away from the original. The pen, brush and records stay shared.
	/// </summary>
	internal PlaybackState Clone6()
	{
		PlaybackState copy = (PlaybackState)MemberwiseClone();
		if (userTransform != null)
		{
			copy.userTransform = userTransform.Clone();
		}
		if (baseTransform != null)
		{
			copy.baseTransform = baseTransform.Clone();
		}
		return copy;
	}

	private float GetHorizontalAlignOffset(SizeF e)
	{
		// Mask 6 picks the horizontal bits: right alignment shifts by the full width, center by
		// half (25 for width 50), and anything else by 0.
		switch ((AimKind)6 & alignFlags)
		{
		case AimKind.RightAlign:
			return e.Width;
		case AimKind.CenterAlign:
			return e.Width / 2f;
		default:
			return 0f;
		}
	}

	private float GetVerticalAlignOffset(TextMeasurer e)
	{
		// Mask 24 picks the vertical bits: top alignment shifts by the ascent, bottom by minus the
		// descent.
		switch ((AimKind)24 & alignFlags)
		{
		case AimKind.TopAlign:
			return e.Ascent();
		case AimKind.BottomAlign:
			return 0f - e.Descent();
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Translates by minus the horizontal offset and plus the vertical one. It then rotates by the
	/// negated font record GetLineSpacing value, in degrees, about (location.X, location.Y minus
	/// the vertical offset). Signs read from the elements flip location and the translation only
	/// where a scale element is negative; location is rewritten through ref. For example, right
	/// alignment with width 50 and no vertical bits translates by (-50, 0) before rotating.
	/// </summary>
	internal Matrix ComputeTransform(ref PointF location, SizeF size, TextMeasurer textMeasurer)
	{
		Matrix matrix = new Matrix();
		matrix.Translate(0f - GetHorizontalAlignOffset(size), GetVerticalAlignOffset(textMeasurer));
		float[] elements = matrix.Elements;
		float[] signs;
		float[] array = new float[4]
		{
			System.Math.Sign(elements[0]),
			System.Math.Sign(elements[3]),
			System.Math.Sign(elements[4]),
			System.Math.Sign(elements[5])
		};
		signs = array;
		signs[2] = ((signs[0] < 0f) ? signs[2] : 1);
		signs[3] = ((signs[1] < 0f) ? signs[3] : 1);
		location = new PointF((float)signs[0] * location.X, (float)signs[1] * location.Y);
		matrix = new Matrix((float)signs[0] * elements[0], elements[1], elements[2], (float)signs[1] * elements[3], (float)signs[2] * elements[4], (float)signs[3] * elements[5]);
		matrix.RotateAt(0f - fontRecord.GetLineSpacing(), new PointF(location.X, location.Y - GetVerticalAlignOffset(textMeasurer)));
		return matrix;
	}

	/// <summary>
	/// Called from the constructor. It restores bounds, colors, modes and line and text settings,
	/// and creates fresh records, an identity user matrix, a black round-capped pen and a white
	/// solid brush. baseTransform, the measurers, payload and sourceIds are left as they are.
	/// </summary>
	public void ResetDefaults()
	{
		bounds = DrawingDefaults.DefaultBounds();
		fillMode = EnumKind.BlackPattern;
		units = CharsetKind.Anisotropic;
		fillColor = Color.White;
		lineColor = Color.Black;
		alignFlags = AimKind.None;
		charSpacing = 0;
		winding = FillMode2.Alternate;
		lineStyle = LineStyle3.Button;
		cornerStyle = CornerStyle.Square;
		lineKind = UInt16TypeKind.PL_0pt;
		startArrow = StartArrow.None;
		shadowMode = ShadowMode.Default;
		shadowStyle = ShadowStyle2.StdZh;
		textDirection = TextDirection.Left;
		endArrow = EndArrow.Normal;
		lineWeightLevel = 4;
		lineJoinLevel = 1;
		userTransform = new Matrix();
		lineRecord = new BlankObject();
		fillStyle = new FillStyle();
		fontRecord = new FontRecord3();
		pen = new Pen(lineColor);
		pen.StartCap = LineCap.Round;
		pen.EndCap = LineCap.Round;
		pen.LineJoin = LineJoin.Round;
		brush = new SolidBrush(fillColor);
		referenceSize = DrawingDefaults.DefaultSize();
		hasExplicitSize = false;
		scaleX = 1f;
		scaleY = 1f;
	}

	private void InvalidateBrush()
	{
		// For black- or white-pattern fills, the record's back color follows fillColor when
		// fillMode is BlackPattern and is emptied otherwise. The brush is always dropped so that
		// GetBrush rebuilds it.
		if ((fillStyle != null && fillStyle.GetFillType() == FillKind2.BlackPattern) || fillStyle.GetFillType() == FillKind2.WhitePattern)
		{
			fillStyle.SetBackColor((fillMode == EnumKind.BlackPattern) ? fillColor : Color.Empty);
		}
		brush = null;
	}

	internal Pen GetPen()
	{
		// PL_None means no outline, so callers get null instead of a pen, even after building it
		// from the line record and the fill color with pattern alpha.
		if (lineKind == UInt16TypeKind.PL_None)
		{
			return null;
		}
		if (pen == null)
		{
			pen = lineRecord.CreatePen(GetFillColorWithAlpha());
		}
		return pen;
	}

	private TransformMatrix GetBrushMatrix()
	{
		TransformMatrix transform = new TransformMatrix();
		EmfVariant variant = tracker.GetSource().GetVariant();
		if (variant == EmfVariant.NormalizedEMU)
		{
			float scale = tracker.GetSource().GetDpiX() / 96f;
			transform.Scale(scale, scale, MatrixOrder.Prepend);
		}
		else
		{
			transform.Scale(1f / GetCombinedTransform().Elements[0], 1f / GetCombinedTransform().Elements[3], MatrixOrder.Prepend);
		}
		return transform;
	}

	internal Brush GetBrush()
	{
		if (brush == null)
		{
			Matrix matrix = new Matrix();
			EmfVariant variant = tracker.GetSource().GetVariant();
			// NormalizedEMU sources scale the brush by DPI over 96 (1.5 at 144 DPI). Others undo
			// the combined transform's diagonal scale, so a scale of 2 gives 0.5.
			if (variant == EmfVariant.NormalizedEMU)
			{
				float scale = tracker.GetSource().GetDpiX() / 96f;
				matrix.Scale(scale, scale);
				brush = fillStyle.CreateBrush(matrix);
			}
			else
			{
				matrix.Scale(1f / GetCombinedTransform().Elements[0], 1f / GetCombinedTransform().Elements[3]);
			}
			brush = fillStyle.CreateBrush(matrix);
		}
		return brush;
	}

	internal TextMeasurer GetRenderer()
	{
		if (renderer == null)
		{
			renderer = fontRecord.CreateFont();
		}
		return renderer;
	}

	internal RectangleF GetBounds()
	{
		return bounds;
	}

	internal Color GetFillColorWithAlpha()
	{
		// NoPattern keeps the RGB values but sets alpha to 0.
		if (fillMode == EnumKind.NoPattern)
		{
			return Color.FromArgb(0, fillColor);
		}
		return fillColor;
	}

	internal void SetFillColor(Color e)
	{
		fillColor = e;
		InvalidateBrush();
	}

	internal EnumKind GetFillMode()
	{
		return fillMode;
	}

	internal void SetFillMode(EnumKind e)
	{
		fillMode = e;
		InvalidateBrush();
	}

	internal Color GetLineColor()
	{
		return lineColor;
	}

	internal void SetLineColor(Color e)
	{
		lineColor = e;
	}

	internal AimKind GetAlignFlags()
	{
		return alignFlags;
	}

	internal void SetAlignFlags(AimKind e)
	{
		alignFlags = e;
	}

	internal UInt16TypeKind GetLineKind()
	{
		return lineKind;
	}

	internal void SetLineKind(UInt16TypeKind e)
	{
		lineKind = e;
	}

	internal CharsetKind GetUnits()
	{
		return units;
	}

	internal void SetUnits(CharsetKind e)
	{
		units = e;
		// Changing units drops the reference size and the explicit-size flag, so Isotropic scaling
		// uses its fixed factor until SetSize runs again.
		referenceSize = DrawingDefaults.DefaultSize();
		hasExplicitSize = false;
	}

	internal FillMode2 GetWinding()
	{
		return winding;
	}

	internal void SetWinding(FillMode2 e)
	{
		winding = e;
	}

	internal LineStyle3 GetLineStyle()
	{
		return lineStyle;
	}

	internal void SetLineStyle(LineStyle3 e)
	{
		lineStyle = e;
	}

	internal CornerStyle GetCornerStyle()
	{
		return cornerStyle;
	}

	internal void SetCornerStyle(CornerStyle e)
	{
		cornerStyle = e;
	}

	internal int GetCharSpacing()
	{
		return charSpacing;
	}

	internal void SetCharSpacing(int e)
	{
		charSpacing = e;
	}

	internal StartArrow GetStartArrow()
	{
		return startArrow;
	}

	internal void SetStartArrow(StartArrow e)
	{
		startArrow = e;
	}

	internal ShadowMode GetShadowMode()
	{
		return shadowMode;
	}

	internal void SetShadowMode(ShadowMode e)
	{
		shadowMode = e;
	}

	internal ShadowStyle2 GetShadowStyle()
	{
		return shadowStyle;
	}

	internal void SetShadowStyle(ShadowStyle2 e)
	{
		shadowStyle = e;
	}

	internal TextDirection GetTextDirection()
	{
		return textDirection;
	}

	internal void SetTextDirection(TextDirection e)
	{
		textDirection = e;
	}

	internal int GetLineWeightLevel()
	{
		return lineWeightLevel;
	}

	internal void SetLineWeightLevel(int e)
	{
		lineWeightLevel = e;
	}

	internal EndArrow GetEndArrow()
	{
		return endArrow;
	}

	internal void SetEndArrow(EndArrow e)
	{
		endArrow = e;
	}

	internal int GetLineJoinLevel()
	{
		return lineJoinLevel;
	}

	internal void SetLineJoinLevel(int e)
	{
		lineJoinLevel = e;
	}

	internal StylePayload GetPayload()
	{
		return payload;
	}

	internal void SetPayload(StylePayload e)
	{
		payload = e;
	}

	internal Matrix GetBaseTransform()
	{
		if (baseTransform == null)
		{
			this.UpdateBaseTransform();
		}
		return baseTransform;
	}

	internal void UpdateBaseTransform()
	{
		baseTransform = new Matrix();
		// Dividing DPI by 72 scales the unit factors below: at 96 DPI the ratio is 1.333, making
		// LoMetric's x factor about 0.378. Each fixed mode negates Y, flipping the vertical axis.
		float dpiScaleX = tracker.GetSource().GetDpiX() / 72f;
		float dpiScaleY = tracker.GetSource().GetDpiY() / 72f;
		switch (units)
		{
		case CharsetKind.LoMetric:
			baseTransform.Scale(0.28346458f * dpiScaleX, -0.28346458f * dpiScaleY);
			break;
		case CharsetKind.HiMetric:
			baseTransform.Scale(0.028346457f * dpiScaleX, -0.028346457f * dpiScaleY);
			break;
		case CharsetKind.LoEnglish:
			baseTransform.Scale(0.71999997f * dpiScaleX, -0.71999997f * dpiScaleY);
			break;
		case CharsetKind.HiEnglish:
			baseTransform.Scale(0.072000004f * dpiScaleX, -0.072000004f * dpiScaleY);
			break;
		case CharsetKind.Twips:
			baseTransform.Scale(0.05f * dpiScaleX, -0.05f * dpiScaleY);
			break;
		case CharsetKind.Isotropic:
		{
			EnsureNonZeroBounds();
			if (hasExplicitSize)
			{
				SizeF squareSize = ToSquare(bounds.Size);
				float scaleXFactor = referenceSize.Width / squareSize.Width;
				float scaleYFactor = referenceSize.Height / squareSize.Height;
				baseTransform.Translate((0f - GetBounds().X) * scaleXFactor + tracker.GetBounds().X, (0f - GetBounds().Y) * scaleYFactor + tracker.GetBounds().Y);
				baseTransform.Scale(scaleXFactor, scaleYFactor);
			}
			else
			{
				baseTransform.Scale(0.28346458f * dpiScaleX, -0.28346458f * dpiScaleY);
			}
			break;
		}
		case CharsetKind.Anisotropic:
		{
			EnsureNonZeroBounds();
			RectangleF targetBounds = tracker.GetBounds();
			float scaleXFactor = System.Math.Max(targetBounds.Width, 1f) / bounds.Width;
			targetBounds = tracker.GetBounds();
			float scaleYFactor = System.Math.Max(targetBounds.Height, 1f) / bounds.Height;
			baseTransform.Translate((0f - GetBounds().X) * scaleXFactor + tracker.GetBounds().X, (0f - GetBounds().Y) * scaleYFactor + tracker.GetBounds().Y);
			baseTransform.Scale(scaleXFactor, scaleYFactor);
			break;
		}
		// Text mode keeps the identity matrix, while any mode not listed throws.
		default:
			throw new System.InvalidOperationException(StringTable.GetString2(-231460908));
		case CharsetKind.Text:
			break;
		}
	}

	/// <summary>
	/// Raises zero bounds sides and a zero tracker height to 1, so the scale divisions above never
	/// divide by zero.
	/// </summary>
	private void EnsureNonZeroBounds()
	{
		if (bounds.Width == 0f)
		{
			bounds.Width = 1f;
		}
		if (bounds.Height == 0f)
		{
			bounds.Height = 1f;
		}
		RectangleF targetBounds = tracker.GetBounds();
		if (targetBounds.Height == 0f)
		{
			tracker.SetBounds(new RectangleF(tracker.GetBounds().Location, new SizeF(tracker.GetBounds().Width, 1f)));
		}
	}

	public SizeF MeasureText(string e)
	{
		SizeF textSize = GetMeasurer().MeasureSize(e);
		// Adds charSpacing once per character: width 40 for 5 characters at spacing 2 gives 50.
		int spacing = charSpacing * e.Length;
		return new SizeF(textSize.Width + (float)spacing, textSize.Height);
	}

	internal TextMeasurer GetMeasurer()
	{
		if (measurer == null)
		{
			measurer = fontRecord.CreateFont();
		}
		return measurer;
	}

	internal Matrix GetCombinedTransform()
	{
		// Cloning leaves the cached base untouched. Multiply defaults to prepend order, so a point
		// goes through the user transform first and the base transform after.
		Matrix matrix = GetBaseTransform().Clone();
		matrix.Multiply(userTransform);
		return matrix;
	}

	internal void SetUserTransform(Matrix e)
	{
		userTransform = e;
	}

	internal void SetRenderer(TextMeasurer e)
	{
		renderer = e;
	}

	internal void ApplyTransform(Matrix e, MatrixOp f)
	{
		// Replace resets to identity and ignores the matrix passed in. Set stores that matrix
		// object itself, so later edits by the caller show through. Any other value changes
		// nothing.
		switch (f)
		{
		case MatrixOp.Replace:
			userTransform = new Matrix();
			break;
		case MatrixOp.Prepend:
			userTransform.Multiply(e, MatrixOrder.Prepend);
			break;
		case MatrixOp.Append:
			userTransform.Multiply(e, MatrixOrder.Append);
			break;
		case MatrixOp.Set:
			SetUserTransform(e);
			break;
		}
	}

	private static SizeF ToSquare(SizeF e)
	{
		// Both sides become the smaller absolute side, each keeping its own sign: (-200, 100)
		// becomes (-100, 100).
		float val = System.Math.Abs(e.Width);
		float val2 = System.Math.Abs(e.Height);
		float side = ((val < val2) ? val : val2);
		val = (float)System.Math.Sign(e.Width) * side;
		val2 = (float)System.Math.Sign(e.Height) * side;
		return new SizeF(val, val2);
	}

	internal void SetScaleX(float e)
	{
		scaleX = e;
	}

	internal float GetScaleX()
	{
		return scaleX;
	}

	internal void SetScaleY(float e)
	{
		scaleY = e;
	}

	internal float GetScaleY()
	{
		return scaleY;
	}

	internal void SetSourceIds(uint[] e)
	{
		sourceIds = e;
	}

	internal uint[] GetSourceIds()
	{
		return sourceIds;
	}

	internal FontRecord3 GetStyleSource()
	{
		return fontRecord;
	}
}
