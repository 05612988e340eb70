/*
 * Abstract base for measurements of several kinds, such as length, angle, frequency, resolution,
 * time, font-relative and viewport-relative. Each value is stored as a long tick count, equal to
 * the value in the subclass's storage unit times GetFactor. Subclasses supply the factor, the
 * storage unit, the kind, the supported units and the conversion between units. Arithmetic and
 * comparison work directly on ticks once both operands are checked for null and kind. Equality
 * also requires the same decimals setting.
 */
using System;

internal abstract class MeasureValue
{
	#region Static Fields and Constants

	/// <summary>
	/// One fixed culture, so ToString and Format produce the same text on every machine.
	/// </summary>
	private readonly static System.Globalization.CultureInfo FormatCulture = new System.Globalization.CultureInfo(ResourceStrings.GetText(-924841611));

	#endregion

	private int decimals;
	private long ticks;
	/// <summary>
	/// The unit the value was created in. It can differ from the storage unit that GetUnit returns.
	/// </summary>
	private MeasureUnit baseUnit;

	#region Constructors and Destructors

	protected MeasureValue(MeasureUnit unit)
	{
		this.SetBaseUnit(unit);
	}

	#endregion

	#region Methods

	protected abstract int GetFactor();

	protected abstract MeasureUnit GetUnit();

	protected abstract UnitKind GetKind();

	public abstract bool IsSupported(MeasureUnit unit);

	protected abstract double Convert(MeasureUnit from, MeasureUnit to, double value);

	protected int GetDecimals()
	{
		return this.decimals;
	}

	protected void SetDecimals(int value)
	{
		this.decimals = value;
	}

	protected long GetTicks()
	{
		return this.ticks;
	}

	protected void SetTicks(long value)
	{
		this.ticks = value;
	}

	protected MeasureUnit GetBaseUnit()
	{
		return this.baseUnit;
	}

	protected void SetBaseUnit(MeasureUnit value)
	{
		this.baseUnit = value;
	}

	/// <summary>
	/// Turns ticks back into a double in the storage unit, then converts it to the requested unit.
	/// For example, with a factor of 1000, 12500 ticks become 12.5 before conversion. Throws
	/// ArgumentException for an unsupported unit.
	/// </summary>
	public virtual double ConvertTo(MeasureUnit unit)
	{
		if (!this.IsSupported(unit))
		{
			throw new System.ArgumentException(string.Format(ResourceStrings.GetText(-924588422), unit));
		}
		double value = (double)this.GetTicks() / (double)this.GetFactor();
		return this.Convert(this.GetUnit(), unit, value);
	}

	/// <summary>
	/// Takes a value expressed in the base unit. Both checks and the conversion use that base unit.
	/// </summary>
	protected virtual void SetValueAs(double value)
	{
		if (!this.IsSupported(this.GetBaseUnit()))
		{
			throw new System.ArgumentException(string.Format(ResourceStrings.GetText(-924588422), this.GetBaseUnit()));
		}
		// Rounds to 3 places away from zero before scaling. The long cast then truncates toward
		// zero. For example, 2.34567 becomes 2.346, which gives 2346 ticks with a factor of 1000.
		double converted = System.Math.Round(this.Convert(this.GetBaseUnit(), this.GetUnit(), value), 3, System.MidpointRounding.AwayFromZero);
		this.SetTicks((long)(converted * (double)this.GetFactor()));
	}

	#endregion

	#region Operators

	/// <summary>
	/// Ticks are added raw, with no unit conversion. The result is created at zero in its kind's
	/// storage type and then given the summed ticks. The operands must share kind and decimals;
	/// otherwise an ArgumentException is thrown.
	/// </summary>
	public static MeasureValue operator +(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null || (object)right == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.GetText(-924588390));
		}
		if (left.GetKind() != right.GetKind())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588381));
		}
		if (left.GetDecimals() != right.GetDecimals())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588328));
		}
		MeasureValue result;
		switch (left.GetKind())
		{
			case UnitKind.Length:
				result = new LengthValue(MeasureUnit.Pt, 0.0, left.GetDecimals());
				break;
			case UnitKind.Angle:
				result = new AngleValue(MeasureUnit.Deg, 0.0);
				break;
			case UnitKind.Frequency:
				result = new FrequencyValue(MeasureUnit.Hz, 0.0);
				break;
			case UnitKind.Resolution:
				result = new ResolutionValue(MeasureUnit.Dpi, 0.0);
				break;
			case UnitKind.Time:
				result = new TimeValue(MeasureUnit.Ms, 0.0);
				break;
			case UnitKind.FontRelative:
				// Reuses the left operand's base unit and reference length, so the right operand's
				// reference length is ignored.
				result = new FontLength(left.GetBaseUnit(), 0.0, GetReferenceLength(left));
				break;
			case UnitKind.ViewportRelative:
				// Built from the left operand. If left is not a ViewportLength, null is passed in.
				result = ViewportLength.ailx(left as ViewportLength);
				break;
			default:
				throw new System.ArgumentException(string.Format(ResourceStrings.GetText(-924588302), left.GetKind()));
		}
		result.SetTicks(left.GetTicks() + right.GetTicks());
		return result;
	}

	/// <summary>
	/// Same checks and result construction as addition, except for how the difference is kept.
	/// </summary>
	public static MeasureValue operator -(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null || (object)right == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.GetText(-924588390));
		}
		if (left.GetKind() != right.GetKind())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588381));
		}
		if (left.GetDecimals() != right.GetDecimals())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588251));
		}
		MeasureValue result;
		switch (left.GetKind())
		{
			case UnitKind.Length:
				result = new LengthValue(MeasureUnit.Pt, 0.0, left.GetDecimals());
				break;
			case UnitKind.Angle:
				result = new AngleValue(MeasureUnit.Deg, 0.0);
				// Angles return the raw difference, which can be negative: 3 ticks minus 5 gives
				// -2.
				result.SetTicks(left.GetTicks() - right.GetTicks());
				return result;
			case UnitKind.Frequency:
				result = new FrequencyValue(MeasureUnit.Hz, 0.0);
				break;
			case UnitKind.Resolution:
				result = new ResolutionValue(MeasureUnit.Dpi, 0.0);
				break;
			case UnitKind.Time:
				result = new TimeValue(MeasureUnit.Ms, 0.0);
				break;
			case UnitKind.FontRelative:
				result = new FontLength(left.GetBaseUnit(), 0.0, GetReferenceLength(left));
				break;
			case UnitKind.ViewportRelative:
				result = ViewportLength.ailx(left as ViewportLength);
				break;
			default:
				throw new System.ArgumentException(string.Format(ResourceStrings.GetText(-924588208), left.GetKind()));
		}
		long difference = left.GetTicks() - right.GetTicks();
		// Every other kind is clamped at zero: 3 ticks minus 5 gives 0.
		result.SetTicks((difference > 0L) ? difference : 0L);
		return result;
	}

	/// <summary>
	/// Picks the reference length that matches the font-relative unit: Ex, Ch and Rem each have
	/// their own source, and every other unit uses aezy. A value that is not a FontLength makes
	/// fontLength null, so the member call throws NullReferenceException.
	/// </summary>
	private static LengthValue GetReferenceLength(MeasureValue value)
	{
		FontLength fontLength = value as FontLength;
		switch (value.GetBaseUnit())
		{
			case MeasureUnit.Ex:
				return fontLength.aezw();
			case MeasureUnit.Ch:
				return fontLength.aezu();
			case MeasureUnit.Rem:
				return fontLength.afaa();
			default:
				return fontLength.aezy();
		}
	}

	/// <summary>
	/// The ordering operators check for null and matching kind, but not decimals, and compare raw
	/// ticks.
	/// </summary>
	public static bool operator <(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null || (object)right == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.GetText(-924588157));
		}
		if (left.GetKind() != right.GetKind())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588381));
		}
		return left.GetTicks() < right.GetTicks();
	}

	public static bool operator >(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null || (object)right == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.GetText(-924588157));
		}
		if (left.GetKind() != right.GetKind())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588381));
		}
		return left.GetTicks() > right.GetTicks();
	}

	public static bool operator <=(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null || (object)right == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.GetText(-924588157));
		}
		if (left.GetKind() != right.GetKind())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588381));
		}
		return left.GetTicks() <= right.GetTicks();
	}

	public static bool operator >=(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null || (object)right == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.GetText(-924588157));
		}
		if (left.GetKind() != right.GetKind())
		{
			throw new System.ArgumentException(ResourceStrings.GetText(-924588381));
		}
		return left.GetTicks() >= right.GetTicks();
	}

	/// <summary>
	/// Two nulls are equal. A single null is unequal without any exception, unlike the ordering
	/// operators.
	/// </summary>
	public static bool operator ==(MeasureValue left, MeasureValue right)
	{
		if ((object)left == null && (object)right == null)
		{
			return true;
		}
		if ((object)left == null || (object)right == null)
		{
			return false;
		}
		return left.Equals(right);
	}

	public static bool operator !=(MeasureValue left, MeasureValue right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Equal only when kind, decimals and ticks all match. The unit the value was created in plays
	/// no part.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		MeasureValue other = obj as MeasureValue;
		if (other == null)
		{
			return false;
		}
		if (this.GetKind() != other.GetKind())
		{
			return false;
		}
		return this.GetDecimals().Equals(other.GetDecimals()) && this.GetTicks() == other.GetTicks();
	}

	public override int GetHashCode()
	{
		int decimalsValue = this.GetDecimals();
		long ticksValue = this.GetTicks();
		// Uses the same three fields as Equals, so equal values always share a hash code.
		int hash = (decimalsValue.GetHashCode() * 397 ^ ticksValue.GetHashCode()) * 397 ^ (int)this.GetKind();
		return hash;
	}

	public override string ToString()
	{
		// Prints the stored value in the storage unit, not the base unit.
		string text = string.Format(FormatCulture, ResourceStrings.GetText(-924843394), (double)this.GetTicks() / (double)this.GetFactor(), this.GetUnit());
		return text;
	}

	public string Format(MeasureUnit unit)
	{
		// Goes through ConvertTo, so an unsupported unit throws ArgumentException here as well.
		string text = string.Format(FormatCulture, ResourceStrings.GetText(-924843394), this.ConvertTo(unit), unit);
		return text;
	}

	#endregion
}
