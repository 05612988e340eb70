/*
 * Rectangle operator with four operands: left, top, width and height. Operands come from the
 * constructor or SetOperators and are written back out in that order by WriteOperands and
 * AppendTo. ExecuteCore appends the rectangle to the renderer's canvas, widened by any line style.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using DraneZo.Operators;

internal sealed partial class RectangleOperation : OperatorBase
{
	private double left;

	private double top;

	private double width;

	private double height;

	public RectangleOperation(double a, double b, double c, double d)
		: this()
	{
		SetLeft(a);
		SetTop(b);
		SetWidth(c);
		SetHeight(d);
	}

	public double GetLeft()
	{
		return left;
	}

	private void SetLeft(double a)
	{
		left = a;
	}

	public double GetTop()
	{
		return top;
	}

	private void SetTop(double a)
	{
		top = a;
	}

	public double GetWidth()
	{
		return width;
	}

	private void SetWidth(double a)
	{
		width = a;
	}

	public double GetHeight()
	{
		return height;
	}

	private void SetHeight(double a)
	{
		height = a;
	}

	/// <summary>
	/// Any count other than four disables the operator and keeps the previous values.
	/// </summary>
	public override void SetOperators(IList<PdfValue> a)
	{
		if (a.Count == 4)
		{
			SetLeft(a[0].GetDouble());
			SetTop(a[1].GetDouble());
			SetWidth(a[2].GetDouble());
			SetHeight(a[3].GetDouble());
			return;
		}
		enabled = false;
	}

	protected override void WriteOperands(IByteWriter a)
	{
		WriteReal(a, GetLeft());
		WriteReal(a, GetTop());
		WriteReal(a, GetWidth());
		WriteReal(a, GetHeight());
	}

	protected override void ExecuteCore(PageRenderer2 a)
	{
		float left = (float)GetLeft();
		float top = (float)GetTop();
		float extraWidth = 0f;
		float extraHeight = 0f;
		// A line style on the canvas adds its Width and Height to the rectangle's size before any
		// further checks.
		if (a.GetCanvas().GetOptions().ContainsOption(OptionKey.LineStyle))
		{
			LineStyle8 lineStyle = (LineStyle8)a.GetCanvas().GetOptions().GetOption(OptionKey.LineStyle);
			extraWidth = lineStyle.Width;
			extraHeight = lineStyle.Height;
		}
		float width = (float)GetWidth() + extraWidth;
		float height = (float)GetHeight() + extraHeight;
		string deviceName = a.GetCanvas().GetDeviceName();
		bool isTargetDevice = deviceName != null && (deviceName == StringResources.StringResource01 || deviceName == StringResources.StringResource02);
		// On the two named devices, a rectangle with left and top below -100000 and width and
		// height above 100000 is transformed to device space. If its bounds, clipped to the
		// canvas, equal the canvas, nothing is appended. E.g. -200000, -200000, 400000, 400000
		// under an identity transform on a 600 by 800 canvas clips to 0, 0, 600, 800 and is
		// skipped.
		if (isTargetDevice && left < -100000f && top < -100000f && width > 100000f && height > 100000f)
		{
			RectangleF bounds;
			using (GraphicsPath graphicsPath = new GraphicsPath())
			{
				graphicsPath.AddRectangle(new RectangleF(left, top, width, height));
				IMatrix matrix = a.GetCanvas().GetGraphicsState().GetTransform();
				using (Matrix transform = new Matrix(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY()))
				{
					graphicsPath.Transform(transform);
				}
				bounds = graphicsPath.GetBounds();
			}
			RectangleF rect = new RectangleF(0f, 0f, (float)a.GetCanvas().GetWidth(), (float)a.GetCanvas().GetHeight());
			bounds.Intersect(rect);
			if (bounds == rect)
			{
				return;
			}
		}
		a.GetCanvas().AppendRectangle(left, top, width, height);
	}

	public override DraneZo.Operator GetOperator(int a)
	{
		return new Re(a, this);
	}

	public override void AppendTo(StringBuilder a)
	{
		a.Append(FormatReal(GetLeft())).Append(' ');
		a.Append(FormatReal(GetTop())).Append(' ');
		a.Append(FormatReal(GetWidth())).Append(' ');
		a.Append(FormatReal(GetHeight())).Append(' ');
		// The text form is the four numbers, each followed by a space, then the operator name.
		a.Append(GetName());
	}
}
