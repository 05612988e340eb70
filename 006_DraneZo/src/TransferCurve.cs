/*
 * Reads and evaluates a parametric tone curve: Read picks the parameter count from the function
 * type, and Evaluate applies the matching piecewise formula to a clamped input. Types 0 to 4 read
 * 1, 3, 4, 5 and 7 parameters; any other type reads none and returns its input unchanged.
 */
using System;

internal sealed class TransferCurve : ToneCurve
{
	private short functionType;

	public override void Read(BigEndianReader3 reader)
	{
		this.Signature = (MatrixKind)reader.ReadUIntBE();
		this.ValidateSignature();
		this.Reserved = reader.ReadUIntBE();
		this.functionType = (short)reader.ReadUShortBE();
		reader.ReadUShortBE();
		short type = this.functionType;
		ushort cnt;
		switch (type)
		{
		case 0:
			cnt = 1;
			break;
		case 1:
			cnt = 3;
			break;
		case 2:
			cnt = 4;
			break;
		case 3:
			cnt = 5;
			break;
		case 4:
			cnt = 7;
			break;
		default:
			cnt = 0;
			break;
		}
		bool flag = cnt != 0;
		if (flag)
		{
			this.Parameters = reader.ReadFixedArray(cnt);
		}
	}

	public override bool IsConstant()
	{
		short type = this.functionType;
		bool result;
		if (type != 0)
		{
			// Types 1 to 4 return false and unknown types true; type 0 counts as constant only
			// when ByteFormatter.IsOne accepts its exponent.
			result = type < 1 || type > 4;
		}
		else
		{
			result = ByteFormatter.IsOne(this.Parameters[0]);
		}
		return result;
	}

	public override float Evaluate(float value)
	{
		value = ByteFormatter.Clamp(value);
		short type = this.functionType;
		float result;
		if (type != 0)
		{
			if (type != 1)
			{
				if (type != 2)
				{
					if (type != 3)
					{
						if (type != 4)
						{
							result = value;
						}
						else
						{
							// At or above Parameters[4] this is (p1·v + p2)^p0 + p5, below it p3·v
							// + p6; type 3 uses the same form without the two offsets.
							bool flag = (double)value >= (double)this.Parameters[4];
							if (flag)
							{
								result = (float)Math.Pow((double)this.Parameters[1] * (double)value + (double)this.Parameters[2], (double)this.Parameters[0]) + this.Parameters[5];
							}
							else
							{
								result = this.Parameters[3] * value + this.Parameters[6];
							}
						}
					}
					else
					{
						bool flag2 = (double)value >= (double)this.Parameters[4];
						if (flag2)
						{
							result = (float)Math.Pow((double)this.Parameters[1] * (double)value + (double)this.Parameters[2], (double)this.Parameters[0]);
						}
						else
						{
							result = this.Parameters[3] * value;
						}
					}
				}
				else
				{
					// The threshold -p2/p1 is where p1·v + p2 reaches zero: p1 = 2 and p2 = -1
					// give 0.5, so v = 0.75 yields 0.5^p0 + p3, while v = 0.25 yields p3 alone.
					bool flag3 = value >= -this.Parameters[2] / this.Parameters[1];
					if (flag3)
					{
						result = (float)Math.Pow((double)this.Parameters[1] * (double)value + (double)this.Parameters[2], (double)this.Parameters[0]) + this.Parameters[3];
					}
					else
					{
						result = this.Parameters[3];
					}
				}
			}
			else
			{
				// Type 1 gives 0 below the same threshold; when p1 is 0 the division yields an
				// infinity or NaN, and NaN always takes the zero branch.
				bool flag4 = value >= -this.Parameters[2] / this.Parameters[1];
				if (flag4)
				{
					result = (float)Math.Pow((double)(this.Parameters[1] * value + this.Parameters[2]), (double)this.Parameters[0]);
				}
				else
				{
					result = 0f;
				}
			}
		}
		else
		{
			// Type 0 is a plain power: exponent 2 maps 0.5 to 0.25.
			result = (float)Math.Pow((double)value, (double)this.Parameters[0]);
		}
		return result;
	}

	protected override void ValidateSignature()
	{
		bool flag = this.Signature != MatrixKind.ParametricCurve;
		if (flag)
		{
			throw new InvalidFormatError();
		}
	}
}
