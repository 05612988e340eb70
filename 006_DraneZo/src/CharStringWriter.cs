/*
 * Turns path outlines into charstring bytes: each overridden path callback writes its coordinates
 * as encoded numbers, then one operator byte. currentX and currentY hold the rounded position a
 * decoder reaches. Relative operands are measured from that position and then added back to it, so
 * rounding never drifts along a path.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class CharStringWriter : PathBuilderBase
{
	private Stream stream;

	private int currentX;

	private int currentY;

	public CharStringWriter(Stream stream)
	{
		this.stream = stream;
		currentX = 0;
		currentY = 0;
	}

	/// <summary>
	/// Returns the rounded value that was actually encoded, so callers can advance their position
	/// by exactly that amount.
	/// </summary>
	private int WriteNumber(double value)
	{
		int num = (int)Math.Round(value);
		WriteNumber(num);
		return num;
	}

	private void WriteNumber(int value)
	{
		if (value >= -107 && value <= 107)
		{
			stream.WriteByte((byte)(value + 139));
			return;
		}
		// Two-byte positive form. For example, 500 gives (500-108)/256 = 1, so the bytes are 248
		// and 136.
		if (value >= 108 && value <= 1131)
		{
			int num = (value - 108) / 256;
			stream.WriteByte((byte)(num + 247));
			stream.WriteByte((byte)(value - 108 - 256 * num));
		}
		else if (value >= -1131 && value <= -108)
		{
			// Integer division truncates toward zero, so -500 gives (-392)/256 = -1 and the bytes
			// 252 and 136.
			int num2 = (value + 108) / 256;
			stream.WriteByte((byte)(-num2 + 251));
			stream.WriteByte((byte)(-(value + 108 - 256 * num2)));
		}
		else
		{
			// Values beyond ±1131 are written as marker 255, then the full 32-bit value with the
			// high byte first.
			stream.WriteByte(byte.MaxValue);
			stream.WriteByte((byte)((uint)value >>> 24));
			stream.WriteByte((byte)((uint)value >>> 16));
			stream.WriteByte((byte)((uint)value >>> 8));
			stream.WriteByte((byte)value);
		}
	}

	private void WriteOperator(int code)
	{
		if (code >= 31)
		{
			throw new IOException(StringDecoder2.GetString(1580208299) + code);
		}
		stream.WriteByte((byte)code);
	}

	private void WriteEscapedOperator(int code)
	{
		stream.WriteByte(12);
		stream.WriteByte((byte)code);
	}

	private void WriteDelta(double x, double y)
	{
		currentX += WriteNumber(x - (double)currentX);
		currentY += WriteNumber(y - (double)currentY);
	}

	private void WriteDeltaX(double x)
	{
		currentX += WriteNumber(x - (double)currentX);
	}

	private void WriteDeltaY(double y)
	{
		currentY += WriteNumber(y - (double)currentY);
	}

	public void WriteMoveTo(double x, double y)
	{
		currentX = WriteNumber(x);
		WriteNumber(y);
		WriteOperator(13);
	}

	public void WriteClosePath()
	{
		WriteOperator(14);
	}

	private int WriteRelativePoint(double x, double y)
	{
		// Returns 0 when neither rounded coordinate changed, 1 when only dx was written, 2 when
		// only dy was written and 3 when both were. For example, at (10,20) the point (10.4,35)
		// writes just dy 15 and returns 2.
		int result;
		int num = (int)Math.Round(x);
		int num2 = (int)Math.Round(y);
		if (num == currentX)
		{
			if (num2 == currentY)
			{
				result = 0;
			}
			else
			{
				WriteDeltaY(y);
				result = 2;
			}
		}
		else if (num2 == currentY)
		{
			WriteDeltaX(x);
			result = 1;
		}
		else
		{
			WriteDelta(x, y);
			result = 3;
		}
		return result;
	}

	public override void MoveTo(double x, double y)
	{
		int num = WriteRelativePoint(x, y);
		int num2 = num;
		// A result of 0 emits no operator at all, yet the base class is still notified of the
		// move.
		switch (num2)
		{
		case 3:
			WriteOperator(21);
			break;
		case 1:
			WriteOperator(22);
			break;
		case 2:
			WriteOperator(4);
			break;
		case 0:
			break;
		}
		base.MoveTo(x, y);
	}

	public override void LineTo(double x, double y)
	{
		int num = WriteRelativePoint(x, y);
		int num2 = num;
		switch (num2)
		{
		case 3:
			WriteOperator(5);
			break;
		case 1:
			WriteOperator(6);
			break;
		case 2:
			WriteOperator(7);
			break;
		case 0:
			break;
		}
		base.LineTo(x, y);
	}

	public override void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3)
	{
		// Each pair is relative to the previous control point, because WriteDelta advances the
		// tracked position after every pair.
		WriteDelta(x1, y1);
		WriteDelta(x2, y2);
		WriteDelta(x3, y3);
		WriteOperator(8);
		base.CubicTo(x1, y1, x2, y2, x3, y3);
	}

	public override void ClosePath()
	{
		WriteOperator(9);
		base.ClosePath();
	}

	public void WritePath(GraphicsPath path)
	{
		Flatten(path);
	}
}
