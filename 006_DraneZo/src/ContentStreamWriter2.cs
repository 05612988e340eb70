/*
 * Builds a text stream of drawing operations. Each path or matrix call formats its numbers with
 * the invariant culture, puts one shared separator string between them, ends them with a string
 * particular to that call and appends the result to one StringBuilder. GetText returns everything
 * appended so far, and IsClosed reports whether nothing has been appended yet. Text is written in
 * the order the calls are made, so callers must issue them in the sequence the reader of the text
 * expects.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed partial class ContentStreamWriter2 : IPathBuilder7, IProducer<object>
{
	public ContentStreamWriter2()
	{
	}

	private void ClampToBounds(double x, double y)
	{
		if (this.IsClosed())
		{
			this.minX = this.maxX;
			x = this.maxX;
			this.minY = (y = this.maxY);
			return;
		}
		if (x < this.minX)
		{
			x = this.minX;
		}
		if (y < this.minY)
		{
			y = this.minY;
		}
		if (x > this.maxX)
		{
			x = this.maxX;
		}
		if (y > this.maxY)
		{
			y = this.maxY;
		}
	}

	public string GetText()
	{
		return this.builder.ToString();
	}

	/// <summary>
	/// The invariant culture keeps the decimal separator a period whatever the thread's culture, so
	/// 1.5 is never written as 1,5. Floats are widened to double first, so values that are not
	/// exact in binary may print with extra digits.
	/// </summary>
	private string FormatNumber(double v)
	{
		return Convert.ToString(v, CultureInfo.InvariantCulture.NumberFormat);
	}

	private void Append(string s)
	{
		this.builder.Append(s);
	}

	/// <summary>
	/// Writes the six values in argument order with the separator between them, and after the last
	/// one writes this call's own closing string; nothing is checked or rounded.
	/// </summary>
	public void CurveTo(float fa, float fb, float fc, float fd, float fe, float ff)
	{
		this.Append(this.FormatNumber((double)fa) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)fb) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)fc) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)fd) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)fe) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)ff) + StringDecoder2.GetString(1580246088));
	}

	public void SetFillRule(int mode)
	{
	}

	public void QuadTo(float v1, float v2, float v3, float v4)
	{
		this.Append(this.FormatNumber((double)v1) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v2) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v3) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v4) + StringDecoder2.GetString(1580955037));
	}

	public void ShortCurveTo(float v1, float v2, float v3, float v4)
	{
		this.Append(this.FormatNumber((double)v1) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v2) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v3) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v4) + StringDecoder2.GetString(1580955031));
	}

	public void AddRect(float v1, float v2, float v3, float v4)
	{
		this.Append(this.FormatNumber((double)v1) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v2) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v3) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)v4) + StringDecoder2.GetString(1580955049));
	}

	public void MoveTo(float posx, float posy)
	{
		this.Append(this.FormatNumber((double)posx) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)posy) + StringDecoder2.GetString(1580292422));
	}

	public void LineTo(float posx, float posy)
	{
		this.Append(this.FormatNumber((double)posx) + StringDecoder2.GetString(1580706615) + this.FormatNumber((double)posy) + StringDecoder2.GetString(1580292158));
	}

	/// <summary>
	/// The six entries go out in the order M11, M12, M21, M22, OffsetX, OffsetY, so the offsets
	/// always come last.
	/// </summary>
	public void ConcatMatrix(IMatrix curve)
	{
		this.Append(string.Concat(new string[]
		{
			this.FormatNumber((double)curve.GetM11()),
			StringDecoder2.GetString(1580706615),
			this.FormatNumber((double)curve.GetM12()),
			StringDecoder2.GetString(1580706615),
			this.FormatNumber((double)curve.GetM21()),
			StringDecoder2.GetString(1580706615),
			this.FormatNumber((double)curve.GetM22()),
			StringDecoder2.GetString(1580706615),
			this.FormatNumber((double)curve.GetOffsetX()),
			StringDecoder2.GetString(1580706615),
			this.FormatNumber((double)curve.GetOffsetY()),
			StringDecoder2.GetString(1580955042)
		}));
	}

	public void CloseFigure()
	{
		this.Append(StringDecoder2.GetString(1580955063));
	}

	public bool IsEmpty()
	{
		return false;
	}

	/// <summary>
	/// True only while the builder is empty, before any call has appended text.
	/// </summary>
	public bool IsClosed()
	{
		return this.builder.Length == 0;
	}

	private StringBuilder builder = new StringBuilder();

	private double minX;

	private double minY;

	private double maxX;

	private double maxY;
}
