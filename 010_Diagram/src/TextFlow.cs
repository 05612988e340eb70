/*
 * Lays out one line of text runs for rendering, horizontally or vertically and left-to-right or
 * right-to-left. Runs are added to a list, and SetTop and SetLeft then shift every run to follow a
 * new origin, rotating hidden full-width runs again through RotateRun. Justify spreads the gap
 * between the last visible run and the line width across the runs after MarkStart. MeasureExtent
 * and MeasureSpan report the line's length and thickness.
 */
using System;

using Aspose.Diagram;

internal sealed class TextFlow
{
	// FieldOfs
	private bool wrapped = true;
	/// <summary>
	/// int.MinValue is the default indent limit; RotateRun treats a limit of 0 specially.
	/// </summary>
	private int indentLimit = int.MinValue;
	private ShapeList2 runs;
	private System.Drawing.PointF origin;
	private float width;
	private ShapeView view;
	private bool vertical;
	private bool justified;
	private bool rightToLeft;
	private bool aligned;
	private int startIndex;
	private double leftMargin;
	private double rightMargin;
	private double spacingFactor;
	
	// Constructors
	public TextFlow(float x, float deviation, ShapeView page)
	{
		runs = new ShapeList2();
		// This constructor puts x on the Y axis of the origin and keeps the defaults: horizontal,
		// wrapped and left-to-right.
		origin = new System.Drawing.PointF(0f, x);
		width = deviation;
		view = page;
	}

	public TextFlow(float x, float deviation, ShapeView page, bool centreV, bool horiz, bool right)
	{
		runs = new ShapeList2();
		// Here horiz sets the vertical flag and moves x onto the X axis, while centreV is stored
		// as the wrapped flag.
		if (horiz)
		{
			origin = new System.Drawing.PointF(x, 0f);
		}
		else
		{
			origin = new System.Drawing.PointF(0f, x);
		}
		width = deviation;
		view = page;
		wrapped = centreV;
		vertical = horiz;
		rightToLeft = right;
	}

	// Functions
	public void AddRun(TextShape run)
	{
		runs.AddAndGetIndex(run);
	}

	public void InsertRun(TextShape run)
	{
		runs.RemoveShape(run);
	}

	public void SetTop(float x)
	{
		// Vertical lines move every run by the change in top, so origin.Y 10 and x 14 shift each
		// run down by 4; horizontal lines set every run's Y to x.
		if (vertical)
		{
			float num = x - origin.Y;
			origin = new System.Drawing.PointF(origin.X, x);
			foreach (TextShape run in runs)
			{
				run.SetLocation(new System.Drawing.PointF(run.GetLocation().X, run.GetLocation().Y + num));
				if (run.IsHidden())
				{
					// Hidden runs are rotated again because RotateRun's translation depends on the
					// run's new location.
					RotateRun(run);
				}
			}
		}
		else
		{
			origin = new System.Drawing.PointF(origin.X, x);
			foreach (TextShape run in runs)
			{
				run.SetLocation(new System.Drawing.PointF(run.GetLocation().X, x));
			}
		}
	}

	public void SetLeft(float x)
	{
		// Both branches move each run by x minus the old origin.X, so a move from 5 to 8 shifts
		// runs by 3. origin.X is updated last because the shift uses its old value.
		if (rightToLeft)
		{
			float num = origin.X - x;
			foreach (TextShape run in runs)
			{
				run.SetLocation(new System.Drawing.PointF(run.GetLocation().X - num, run.GetLocation().Y));
				if (run.IsHidden())
				{
					RotateRun(run);
				}
			}
		}
		else
		{
			float num = x - origin.X;
			foreach (TextShape run in runs)
			{
				run.SetLocation(new System.Drawing.PointF(run.GetLocation().X + num, run.GetLocation().Y));
				if (run.IsHidden())
				{
					RotateRun(run);
				}
			}
		}
		origin.X = x;
	}

	public void Justify()
	{
		int num = 0;
		int num2 = 0;
		// Walks backwards from the last run down to startIndex + 1, skipping trailing
		// whitespace-only runs, so num2 becomes the last run with text. The run at startIndex is
		// never moved.
		for (int i = runs.Count - 1; i > startIndex; i--)
		{
			int length = runs[i].GetText().Trim().Length;
			if (num2 == 0)
			{
				if (length == 0)
				{
					continue;
				}
				num2 = i;
			}
			// A whitespace run between unselected runs that follows text is an unlocked gap
			// weighted length minus one. Any other run is locked and weighted by its leading and
			// trailing whitespace count, at least 1.
			if (!runs[i].IsSelected() && !runs[i - 1].IsSelected() && length == 0 && runs[i - 1].GetText().Trim().Length > 0)
			{
				runs[i].SetLocked(false);
				num += runs[i].GetText().Length - 1;
			}
			else
			{
				runs[i].SetLocked(true);
				num += System.Math.Max(1, runs[i].GetText().Length - length);
			}
		}
		// The slack d is shared by weight. With runs "ab " and "cd" after the start, both weigh 1,
		// so for d = 10, "cd" moves 10 and "ab " moves 5. The num > 0 check also avoids dividing
		// by zero.
		if (num > 0)
		{
			float d = this.width - runs[num2].GetBounds().Right;
			int num3 = num;
			for (int j = num2; j > startIndex; j--)
			{
				runs[j].SetLocation(new System.Drawing.PointF(runs[j].GetLocation().X + d * (float)num3 / (float)num, runs[j].GetLocation().Y));
				if (runs[j].IsLocked())
				{
					num3 -= System.Math.Max(1, runs[j].GetText().Length - runs[j].GetText().Trim().Length);
				}
				else if (runs[j].GetText().Length > 0 && runs[j].GetText().Trim().Length == 0)
				{
					num3 -= runs[j].GetText().Length - 1;
				}
			}
		}
	}

	public void MarkStart()
	{
		// Justify only moves runs with an index above startIndex, so the first run added after
		// this call stays where it is.
		startIndex = runs.Count;
	}

	private void RotateRun(TextShape point)
	{
		char c = point.GetText().ToCharArray()[0];
		// Only runs whose first character is full width are transformed; other runs keep their
		// current brush and transform.
		if (CharClass.IsFullWidth(c))
		{
			float x = point.GetTextStyle().GetWidth() / 2f;
			// The offset x is half the style width. It becomes the ascent for char codes 65288 and
			// 65289, or for justified text with spacing -0.9. It becomes twice the ascent minus
			// half the width when the spacing is -0.9 and the indent limit is 0.
			if (c == 65288 || c == 65289 || (IsJustified() && SpacingFactor() == -0.9))
			{
				x = point.GetTextStyle().GetAscent();
				if (GetIndentLimit() == 0 && SpacingFactor() == -0.9)
				{
					x = -point.GetTextStyle().GetWidth() / 2f + point.GetTextStyle().GetAscent() * 2f;
				}
			}
			// The transform is reset, flipped on Y, rotated 90 degrees and then translated by
			// offsets scaled by 72.
			point.SetBrush(new TransformMatrix());
			point.GetDocument().Multiply(new TransformMatrix(1f, 0f, 0f, -1f, 0f, 0f));
			point.GetDocument().Rotate(90f);
			point.GetDocument().Translate((-this.view.GetTextRect().Height - point.GetLocation().X + point.GetLocation().Y) * 72f, -(point.GetLocation().X + point.GetLocation().Y + x) * 72f);
		}
	}

	public bool IsAligned()
	{
		return aligned;
	}

	public void IsAligned(bool value)
	{
		aligned = value;
	}

	public bool IsWrapped()
	{
		return wrapped;
	}

	public void IsWrapped(bool value)
	{
		wrapped = value;
	}

	public bool IsJustified()
	{
		return justified;
	}

	public void IsJustified(bool value)
	{
		justified = value;
	}

	public double SpacingFactor()
	{
		return this.spacingFactor;
	}

	public void SpacingFactor(double value)
	{
		this.spacingFactor = value;
	}

	public double LeftMargin()
	{
		return this.leftMargin;
	}

	public void LeftMargin(double value)
	{
		this.leftMargin = value;
	}

	public double RightMargin()
	{
		return this.rightMargin;
	}

	public void RightMargin(double value)
	{
		this.rightMargin = value;
	}

	public bool IsRightToLeft()
	{
		return rightToLeft;
	}

	public void IsRightToLeft(bool value)
	{
		rightToLeft = value;
	}

	public float MeasureExtent()
	{
		// For vertical lines, takes the largest height among runs starting with a digit or cased
		// letter and the largest width among the rest.
		if (vertical)
		{
			float num = 0f;
			foreach (TextShape run in this.runs)
			{
				char c = run.GetText().ToCharArray()[0];
				if (char.IsDigit(c) || char.IsLower(c) || char.IsUpper(c))
				{
					num = ((num > run.GetSize().Height) ? num : run.GetSize().Height);
				}
				else
				{
					num = ((num > run.GetSize().Width) ? num : run.GetSize().Width);
				}
			}
			return num;
		}
		float result = 0f;
		// For horizontal lines, measures from the origin to the last run, adding its measured text
		// width when left-to-right; an empty line gives 0.
		if (this.runs.Count > 0)
		{
			TextShape last = this.runs[this.runs.Count - 1];
			if (rightToLeft)
			{
				result = origin.X - last.GetLocation().X;
			}
			else
			{
				result = last.GetLocation().X - origin.X + last.GetTextStyle().MeasureText(last.GetText());
			}
		}
		return result;
	}

	public float MeasureSpan()
	{
		// Horizontal lines report the tallest text style height; vertical lines measure from the
		// first run's baseline to past the last run.
		if (!vertical)
		{
			float num = 0f;
			foreach (TextShape run in runs)
			{
				num = ((run.GetTextStyle().GetHeight() > num) ? run.GetTextStyle().GetHeight() : num);
			}
			return num;
		}
		if (this.runs.Count == 0)
		{
			return 0f;
		}
		TextShape first = this.runs[0];
		TextShape last = this.runs[this.runs.Count - 1];
		first.GetText().ToCharArray()[0].GetHashCode();
		char c = last.GetText().ToCharArray()[0];
		float num2;
		// When the last run starts with a digit or cased letter, the span is the baseline gap
		// minus the first style width plus the last run's width and style width. Otherwise it is
		// the baseline gap plus the last run's height.
		if (char.IsDigit(c) || char.IsLower(c) || char.IsUpper(c))
		{
			num2 = last.GetBaseline() - first.GetBaseline() - first.GetTextStyle().GetWidth();
		}
		else
		{
			num2 = last.GetBaseline() - first.GetBaseline();
		}
		if (char.IsDigit(c) || char.IsLower(c) || char.IsUpper(c))
		{
			num2 += last.GetSize().Width + last.GetTextStyle().GetWidth();
		}
		else
		{
			num2 += last.GetSize().Height;
		}
		return num2;
	}

	public ShapeList2 GetRuns()
	{
		return runs;
	}

	public System.Drawing.PointF GetOrigin()
	{
		return origin;
	}

	public int GetIndentLimit()
	{
		return indentLimit;
	}

	public void SetIndentLimit(int value)
	{
		indentLimit = value;
	}

	public bool IsVertical()
	{
		return vertical;
	}

	public void SetVertical(bool value)
	{
		vertical = value;
	}
}
