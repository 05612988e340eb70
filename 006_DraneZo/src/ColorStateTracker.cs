/// <summary>
/// Turns a stroke style into drawing-state records emitted through resources, and caches the last
/// cap, join, miter limit, dash style, dash pattern and selected pattern slot so unchanged settings
/// are not emitted again. ApplyColor is the entry point. It updates the brush, emits one ShapeStyle
/// that covers any changed cap, join or miter limit, and handles dash changes by registering a
/// pattern in an eight-slot table and selecting it. It then emits the line width scaled by the
/// content stream.
/// </summary>
internal sealed class ColorStateTracker : ContextBase2
{
	private int lineCap = 0;

	private int lineJoin = 0;

	private float miterLimit = 10f;

	private int dashStyle = 0;

	private float[] dashPattern = new float[0];

	/// <summary>
	/// -1 means no slot has been selected yet, so the first dash change emits a selection.
	/// </summary>
	private int currentPattern = -1;

	private float[][] patterns = new float[8][];

	private int patternCount = 0;

	public ColorStateTracker(IPageContent a)
		: base(a)
	{
	}

	/// <summary>
	/// b is passed through to UpdateBrush unchanged.
	/// </summary>
	public void ApplyColor(StrokeStyle5 a, bool b)
	{
		context.GetImages().UpdateBrush(a.Brush(), b);
		ShapeStyle shapeStyle = new ShapeStyle();
		// Each setting is compared with its cached value and the cache is updated, so repeated
		// identical styles add nothing to the ShapeStyle.
		if ((int)a.EndCap() != lineCap)
		{
			shapeStyle.SetLineCap(CodeTables.GetShift(ToBrushRef((int)a.EndCap())));
			shapeStyle.IsEnabled = true;
			lineCap = (int)a.EndCap();
		}
		if ((int)a.LineJoin() != lineJoin)
		{
			shapeStyle.SetPattern(CharacterTables.GetFirstValue(ToCodeIndex((int)a.LineJoin())));
			shapeStyle.IsEnabled = true;
			lineJoin = (int)a.LineJoin();
		}
		if ((double)a.MiterLimit() != (double)miterLimit)
		{
			shapeStyle.SetWidth(a.MiterLimit());
			shapeStyle.IsEnabled = true;
			miterLimit = a.MiterLimit();
		}
		if (shapeStyle.IsEnabled)
		{
			resources.Emit(shapeStyle);
		}
		// The scaled width is computed before the dash block because the selected pattern's ratio
		// depends on it.
		float width = GetScaledWidth(a.Width());
		if ((int)a.DashStyle() != dashStyle || !PatternsEqual(a.DashPattern(), dashPattern))
		{
			// Each entry becomes a percentage of the pattern's total, and at most 20 entries are
			// kept; [3,1] becomes [75,25].
			float[] array = NormalizePattern(a.DashPattern());
			int num = FindPattern(a.DashPattern());
			if (num == -1)
			{
				Equalizer equalizer = new Equalizer();
				equalizer.SetValues(array);
				// Slots are zero-based internally but written one-based, so slot 0 is emitted as
				// order 1.
				equalizer.SetOrder(patternCount + 1);
				equalizer.IsEnabled = true;
				resources.Emit(equalizer);
				num = patternCount;
				// After the eighth slot the counter wraps to 0, so slot numbers stay in the range
				// 0 to 7.
				if (++patternCount == 8)
				{
					patternCount = 0;
				}
			}
			if (num != currentPattern)
			{
				// The ratio is the raw pattern sum times the scaled width; [3,1] at width 2 gives
				// 8.
				float ratio = ScaledLength(a.DashPattern(), width);
				PatternSetCommand patternSetCommand = new PatternSetCommand();
				patternSetCommand.SetIndex(num + 1);
				patternSetCommand.SetRatio(ratio);
				patternSetCommand.SetFlag(1);
				patternSetCommand.IsEnabled = true;
				resources.Emit(patternSetCommand);
				currentPattern = num;
			}
			dashStyle = (int)a.DashStyle();
			dashPattern = a.DashPattern();
		}
		// The width is emitted on every call, even when no other setting changed.
		EmitLineWidth(width);
	}

	public float GetScaledWidth(float a)
	{
		// The scale is the square root of the absolute product of the horizontal and vertical
		// scales, so a mirrored axis still gives a positive width.
		float scale = (float)System.Math.Sqrt(System.Math.Abs(context.GetContentStream().GetHorizontalScale().ToSingle() * context.GetContentStream().GetVerticalScale().ToSingle()));
		return PageGeometry.PointsToMillimeters(PageGeometry.ScaleByPointTwentyFour(a * scale / 0.75f));
	}

	/// <summary>
	/// Ties the width to the current action index.
	/// </summary>
	public void EmitLineWidth(float a)
	{
		ClampSpec clampSpec = new ClampSpec();
		clampSpec.SetPosition(a);
		clampSpec.SetIndex(context.GetActions().GetCurrentIndex());
		clampSpec.IsEnabled = true;
		resources.Emit(clampSpec);
	}

	public void Reset(bool a)
	{
	}

	/// <summary>
	/// Unknown cap codes fall back to Flat.
	/// </summary>
	private BrushRef ToBrushRef(int a)
	{
		switch (a)
		{
		case 2:
		case 18:
			return BrushRef.Round;
		case 1:
		case 17:
			return BrushRef.Square;
		case 3:
			return BrushRef.Triangle;
		default:
			return BrushRef.Flat;
		}
	}

	/// <summary>
	/// Unknown join codes fall back to miter.
	/// </summary>
	private CodeIndex ToCodeIndex(int a)
	{
		switch (a)
		{
		case 1:
			return CodeIndex.BmBevel;
		case 2:
			return CodeIndex.BmRound;
		default:
			return CodeIndex.BmMiter;
		}
	}

	private bool PatternsEqual(float[] a, float[] b)
	{
		return ArrayHelper2.ArraysEqual(a, b);
	}

	private float[] NormalizePattern(float[] a)
	{
		float num = Sum(a);
		int num2 = ((a.Length > 20) ? 20 : a.Length);
		float[] array = new float[num2];
		for (int i = 0; i < num2; i++)
		{
			float num3 = a[i];
			array[i] = num3 / num * 100f;
		}
		return array;
	}

	/// <summary>
	/// Returns the slot holding an equal pattern, or -1. The scan stops at the first empty slot.
	/// </summary>
	private int FindPattern(float[] a)
	{
		for (int i = 0; i < patternCount; i++)
		{
			float[] array = patterns[i];
			if (array == null)
			{
				break;
			}
			if (PatternsEqual(array, a))
			{
				return i;
			}
		}
		return -1;
	}

	private float Sum(float[] a)
	{
		float num = 0f;
		float[] array = a;
		foreach (float num2 in array)
		{
			num += num2;
		}
		return num;
	}

	private float ScaledLength(float[] a, float b)
	{
		return Sum(a) * b;
	}
}
