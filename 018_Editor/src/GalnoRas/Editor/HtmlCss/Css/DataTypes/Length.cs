using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

namespace GalnoRas.Editor.HtmlCss.Css.DataTypes
{
	/// <summary>
	/// Explicit layout puts the unit tag at offset 0 and overlays the int and float value on the
	/// same four bytes at offset 4.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 4, CharSet = CharSet.Unicode)]
	[DebuggerDisplay("{this.SerializeDefault()}")]
	public struct Length : IEquatable<Length>, IDefaultValue, IEquatable<IDefaultValue>, ICloneable
	{
		/// <summary>
		/// <see cref="http://www.w3.org/TR/CSS21/syndata.html#units"/>
		/// </summary>
		public enum Unit : byte
		{
			/// <summary>
			/// The unit codes fit in the low seven bits, so the top bit of the storage byte stays
			/// free for the float flag.
			/// </summary>
			Unitless = 0x00,

			Px = 0x01,
			Em = 0x02,
			Ex = 0x03,

			// absolute
			Cm = 0x04,
			Mm = 0x05,
			In = 0x06,
			Pt = 0x07,
			Pc = 0x08,


			// newer unit types
			Ch = 0x09,
			Rem = 0x0a,
			Vw = 0x0b,
			Vh = 0x0c,
			Vmin = 0x0d,
			Vmax = 0x0e,

			// not a dimension, but typed as <length> or <percentage>
			Percent = 0x0f
		}

		[FieldOffset(0)]
		private readonly byte _storageType;

		/// <summary>
		/// The int and the float share this slot, so only one of them is meaningful at a time,
		/// chosen by the top bit of the storage type.
		/// </summary>
		[FieldOffset(4)]
		private readonly int _integerValue;

		[FieldOffset(4)]
		private readonly float _floatValue;

		private Length(Unit unit, int value)
		{
			const byte zeroMask = 0x00; // 0000 0000
			byte modifiedUnit = (byte) unit;

			// The top bit stays clear here, which marks the value as an integer; for example Px
			// with value 5 stores tag 0x01.
			byte storageType = (byte) (zeroMask | modifiedUnit);

			_storageType = storageType;
			// This is written before the integer, so the later integer write is what ends up in
			// the shared four bytes.
			_floatValue = 0f;

			_integerValue = value;
		}

		private Length(Unit unit, float value)
		{
			const byte isFloatMask = 0x80; // 1000 0000
			byte modifiedUnit = (byte) unit;

			// Setting the top bit marks the value as a float; for example Px as a float stores tag
			// 0x81.
			byte storageType = (byte) (isFloatMask | modifiedUnit);

			_storageType = storageType;
			_integerValue = 0;

			_floatValue = value;
		}

		public static readonly Length UnitlessZero = new Length(Unit.Unitless, 0);
		public static readonly Length OneHundredPercents = new Length(Unit.Percent, 100);
		public static readonly Length FiftyPercents = new Length(Unit.Percent, 50);
		public static readonly Length ZeroPercents = new Length(Unit.Percent, 0);

		public static Length FromValueWithUnit(float value, Unit unit)
		{
			if (!Enum.IsDefined(typeof(Unit), unit))
			{
				throw new InvalidEnumArgumentException(nameof(Unit), (int) unit, typeof(Unit));
			}

			// A near-zero float is stored as integer 0, so it compares and serializes like an
			// exact zero.
			return MathHelper.IsZero(value)
				? new Length(unit, 0)
				: new Length(unit, value);
		}

		public static Length FromValueWithUnit(double value, Unit unit)
		{
			if (!Enum.IsDefined(typeof(Unit), unit))
			{
				throw new InvalidEnumArgumentException(nameof(Unit), (int) unit, typeof(Unit));
			}

			// Unlike the float overload, this one does not turn a near-zero value into an integer
			// zero.
			return new Length(unit, (float) value);
		}

		public static Length FromValueWithUnit(int value, Unit unit)
		{
			if (!Enum.IsDefined(typeof(Unit), unit))
			{
				throw new InvalidEnumArgumentException(nameof(Unit), (int) unit, typeof(Unit));
			}

			return new Length(unit, value);
		}

		internal static Length FromSource(NumericValue value, Unit unit)
		{
			if (!Enum.IsDefined(typeof(Unit), unit))
			{
				throw new InvalidEnumArgumentException(nameof(Unit), (int) unit, typeof(Unit));
			}

			if (value.GetKind() == NumericValue.NumericKind.Integer)
			{
				return new Length(unit, value.AsInt());
			}
			else
			{
				return new Length(unit, value.AsFloat());
			}
		}

		/// <summary>
		/// Gets a value indicating whether this length is "0" without unit.
		/// <seealso cref="IsUnitlessZero"/>
		/// </summary>
		public bool IsUnitlessZero
		{
			get
			{
				// A zero with any unit, such as "0px", is not unitless zero.
				if (UnitType != 0)
				{
					return false;
				}

				if (IsInteger)
				{
					return _integerValue == 0;
				}
				else
				{
					return MathHelper.IsZero(_floatValue);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is default (zero value).
		/// </summary>
		/// <remarks>
		/// Equals to <see cref="IsUnitlessZero"/>.
		/// </remarks>
		public bool IsDefault => IsUnitlessZero;

		/// <summary>
		/// Gets a value indicating the unit type of this instance.
		/// </summary>
		/// <value>
		/// The unit type.
		/// </value>
		public Unit UnitType => (Unit) (byte) (_storageType & 0x7f);

		/// <summary>
		/// Gets a value indicating whether the numeric value of this instance is an integer number.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance defines an integer numeric value; otherwise, <c>false</c>.
		/// </value>
		public bool IsInteger => (_storageType >> 7) == 0;

		public bool IsFloat => (_storageType >> 7) == 1;

		internal NumericValue.NumericKind GetNumberKind()
		{
			return (NumericValue.NumericKind) (byte) (_storageType >> 7);
		}

		/// <summary>
		/// Gets the numeric value of this instance. It can be either <see cref="IntegerValue"/> or <see cref="FloatValue"/>.
		/// </summary>
		/// <value>
		/// The numeric value of this instance.
		/// </value>
		/// <seealso cref="IsInteger"/>
		public float FloatValue => IsFloat
			? _floatValue
			: _integerValue;

		/// <summary>
		/// Gets the integer numeric value of this instance.
		/// </summary>
		/// <value>
		/// The numeric value of this instance.
		/// </value>
		/// <seealso cref="IsInteger"/>
		public int IntegerValue
			=> IsInteger
				? _integerValue
				: throw new InvalidOperationException(
					string.Format("Integer value is not defined for {1} Length.", nameof(Length), _floatValue));

		/// <summary>
		/// Px counts as absolute because it converts to the other absolute units at a fixed 96
		/// pixels per inch.
		/// </summary>
		public bool IsAbsolute => UnitType == Unit.In
		                          || UnitType == Unit.Mm
		                          || UnitType == Unit.Pc
		                          || UnitType == Unit.Px
		                          || UnitType == Unit.Pt
		                          || UnitType == Unit.Cm;

		public bool IsRelative => UnitType == Unit.Ch
		                          || UnitType == Unit.Em
		                          || UnitType == Unit.Ex
		                          || UnitType == Unit.Rem
		                          || UnitType == Unit.Vh
		                          || UnitType == Unit.Vw
		                          || UnitType == Unit.Vmax
		                          || UnitType == Unit.Vmin
		                          || UnitType == Unit.Percent;

		public bool IsZero
		{
			get
			{
				if (IsInteger)
				{
					return _integerValue == 0;
				}
				else
				{
					return MathHelper.IsZero(_floatValue);
				}
			}
		}

		public bool IsNegative
		{
			get
			{
				if (IsInteger)
				{
					return _integerValue < 0;
				}
				else
				{
					return _floatValue < 0;
				}
			}
		}

		public bool IsPositive
		{
			get
			{
				if (IsInteger)
				{
					return _integerValue > 0;
				}
				else
				{
					return _floatValue > 0;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this length is non-zero without unit.
		/// <seealso cref="IsUnitlessZero"/>
		/// </summary>
		public bool IsUnitlessNonZero => (byte) UnitType == 0 && !IsZero;

		/// <summary>
		/// Only absolute units can be converted; relative units and Percent throw because they need
		/// a context this struct does not have.
		/// </summary>
		public float ToPixel()
		{
			switch (UnitType)
			{
				case Unit.In:
					return FloatValue * 96f; // 1in = 96px

				case Unit.Mm:
					// For example, 25.4mm gives 25.4 * 480 / 127 = 96px.
					return FloatValue * 5f * 96f / 127f; // 1in = 25.4mm; 127mm = 5in; so 1mm = (5*96/127)px = 480/127px

				case Unit.Pc:
					return FloatValue * 12f * 96f / 72f; // 72pt = 1in = 96px; so 1pc = 12pt = (12 * 96/72)px = 1152/72px

				case Unit.Pt:
					return FloatValue * 96f / 72f; // 96px = 72pt, so 1pt = 96/72px

				case Unit.Cm:
					return FloatValue * 50f * 96f / 127f; // 1in = 2.54cm; 127cm = 50in; so 1cm = (50*96/127)px = 4800/127px

				case Unit.Px:
					return FloatValue;

				case Unit.Unitless:
					throw new InvalidOperationException($"{FloatValue} is a Unitless length and cannot be converted to pixels.");

				default:
					throw new InvalidOperationException("Unit " + UnitType + " is not implemented in converter.");
			}
		}

		/// <summary>
		/// The value goes through pixels first, so a relative source unit throws here even when the
		/// target is absolute.
		/// </summary>
		public float To(Unit unit)
		{
			float valueInPx = ToPixel();
			switch (unit)
			{
				case Unit.In:
					return valueInPx / 96f; // 1in = 96px

				case Unit.Mm:
					return valueInPx * 127f / 480f; // 1in = 25.4mm; 127mm = 5in; so 1mm = (5*96/127)px = 480/127px; so 480px = 127mm

				case Unit.Pc:
					// For example, 16px gives 16 * 72 / 1152 = 1pc.
					return valueInPx * 72f / 1152f; // 1pc = 12pt = 16px; so 1152px = 72pc

				case Unit.Pt:
					return valueInPx * 72f / 96f; // 96px = 72pt

				case Unit.Cm:
					return valueInPx * 127f / 4800f; // 1in = 2.54cm = 96px; so 4800px = 50in = 127cm

				case Unit.Px:
					return valueInPx;

				default:
					throw new InvalidOperationException("Unit " + unit.ToString() + " is not implemented in converter.");
			}
		}

		/// <summary>
		/// Gets the string representation of this instance for specified unit. The unit could be absolute: <see cref="Unit.In"/>, <see cref="Unit.Mm"/>, <see cref="Unit.Pc"/>, <see cref="Unit.Pt"/> or <see cref="Unit.Cm"/>.
		/// </summary>
		public string ToStringSpecified(Unit unit)
		{
			if (!Enum.IsDefined(typeof(Unit), unit))
			{
				throw new InvalidEnumArgumentException(nameof(Unit), (int) unit, typeof(Unit));
			}

			if ((byte) unit == (byte) 0)
			{
				throw new ArgumentOutOfRangeException("A unit should be specified, unit cannot be Unitless.");
			}

			// This goes through To, so relative lengths throw, and a Percent target throws as
			// well.
			return To(unit).ToString(CultureInfo.InvariantCulture) + unit.ToString().ToLowerInvariant();
		}

		public string SerializeDefault()
		{
			if (IsUnitlessZero)
			{
				return "0";
			}

			string value;

			if (IsInteger)
			{
				value = _integerValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				value = _floatValue.ToString(CultureInfo.InvariantCulture);
			}

			if (UnitType == Unit.Unitless)
			{
				return value;
			}

			if (UnitType == Unit.Percent)
			{
				return value + "%";
			}

			return value + UnitType.ToString().ToLowerInvariant();
		}

		private static bool EqualsInternal(Length left, Length right)
		{
			// This compares the shared value slot bit for bit, so an int and a float with the same
			// bits only match when their tags also match.
			if (left._storageType == right._storageType && left._integerValue == right._integerValue)
			{
				return true;
			}
			else if (left.IsZero && right.IsZero)
			{
				// 0px == 0cm == 0in == 0%
				return true;
			}
			else if (left.UnitType == right.UnitType && left.IsInteger != right.IsInteger)
			{
				// Same unit but different storage, so 5 stored as an int and 5.0 stored as a float
				// compare as equal.
				return MathHelper.AreClose(left.FloatValue, right.FloatValue);
			}
			else if (left.IsAbsolute && right.IsAbsolute)
			{
				var leftFloat = left.ToPixel();
				var rightFloat = right.ToPixel();

				// Absolute lengths compare by their pixel value, so 1in equals 96px.
				return Math.Abs(leftFloat - rightFloat) < 0.00001f;
			}
			else
			{
				return false;
			}
		}

		public bool Equals(Length other)
		{
			return EqualsInternal(this, other);
		}

		bool IEquatable<IDefaultValue>.Equals(IDefaultValue other)
		{
			return Equals((object) other);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var castedObj = obj as Length?;
			if (castedObj == null)
			{
				return false;
			}
			else
			{
				return EqualsInternal(this, castedObj.Value);
			}
		}

		public static bool operator ==(Length left, Length right)
		{
			return EqualsInternal(left, right);
		}

		public static bool operator !=(Length left, Length right)
		{
			return !EqualsInternal(left, right);
		}

		public override int GetHashCode()
		{
			// Equals treats zeros of any unit, and absolute lengths of the same pixel size, as
			// equal, so the hash only depends on the unit group.
			if (IsZero)
			{
				return 0;
			}

			return IsAbsolute ? Unit.Px.GetHashCode() : UnitType.GetHashCode();
		}

		public Length Clone()
		{
			return IsInteger ? new Length(UnitType, IntegerValue) : new Length(UnitType, FloatValue);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Gets the type of unit (<see cref="Unit"/>) from a unit name. Invalid names return <see cref="Unit.Unitless"/>.
		/// </summary>
		/// <param name="unitName">Name of the unit.</param>
		public static Unit GetUnitFromName(string unitName)
		{
			if (StringHelpers.IsBlank(unitName))
			{
				return Unit.Unitless;
			}

			// Matching ignores case and surrounding spaces, so " PX " maps to Px.
			string normalizedUnitName = unitName.Trim().ToLowerInvariant();

			switch (normalizedUnitName)
			{
				case "px":
					return Unit.Px;

				case "em":
					return Unit.Em;

				case "ex":
					return Unit.Ex;

				case "cm":
					return Unit.Cm;

				case "mm":
					return Unit.Mm;

				case "in":
					return Unit.In;

				case "pt":
					return Unit.Pt;

				case "pc":
					return Unit.Pc;

				case "ch":
					return Unit.Ch;

				case "rem":
					return Unit.Rem;

				case "vw":
					return Unit.Vw;

				case "vh":
					return Unit.Vh;

				case "vmin":
					return Unit.Vmin;

				case "vmax":
					return Unit.Vmax;

				case "%":
					return Unit.Percent;

				default:
					return Unit.Unitless;
			}
		}

		public static bool TryParse(string input, out Length result)
		{
			if (StringHelpers.IsBlank(input))
			{
				result = UnitlessZero;
				return false;
			}

			// removing any leading or trailing spaces, returning it to lower case
			string normalizedInput = input.Trim().ToLowerInvariant();

			// terminal condition on "0" string
			if (normalizedInput == "0")
			{
				result = UnitlessZero;
				return true;
			}

			// A bare number parses as a unitless length, kept as an integer when it can be.
			if (int.TryParse(normalizedInput, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int integer))
			{
				result = FromValueWithUnit(integer, Unit.Unitless);
				return true;
			}

			if (float.TryParse(normalizedInput, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out float unitless))
			{
				result = FromValueWithUnit(unitless, Unit.Unitless);
				return true;
			}

			// find index of the last digit
			int lastDigitIndex = -1;
			for (int i = normalizedInput.Length - 1; i >= 0; i--)
			{
				if (char.IsDigit(normalizedInput[i]))
				{
					// last digit met
					lastDigitIndex = i;
					break;
				}
			}

			if (lastDigitIndex < 0)
			{
				// no digit met, surely a parse error
				result = UnitlessZero;
				return false;
			}

			string unitSubstring = normalizedInput.Substring(lastDigitIndex + 1);
			// Anything after the last digit that starts with "e", other than the em and ex units,
			// is treated as an exponent and rejected.
			if (unitSubstring.StartsWith("e", StringComparison.Ordinal) && unitSubstring != "em" && unitSubstring != "ex") // exponent
			{
				result = UnitlessZero;
				return false;
			}

			Unit unit = GetUnitFromName(unitSubstring);

			// An unknown suffix maps to Unitless, and here that counts as a parse failure.
			if ((byte) unit == (byte) Unit.Unitless)
			{
				// no unit, surely a parse error
				result = UnitlessZero;
				return false;
			}

			string numberSubstring = normalizedInput.Substring(0, lastDigitIndex + 1);
			// For example, "12px" is stored as integer 12 with the unit Px.
			if (int.TryParse(numberSubstring, NumberStyles.Integer, CultureInfo.InvariantCulture, out int specifiedInteger))
			{
				result = new Length(unit, specifiedInteger);
				return true;
			}
			else
			{
				int indexOfDecimalSeparator = numberSubstring.LastIndexOf('.');
				if (indexOfDecimalSeparator >= 0)
				{
					// this can be integer too
					bool isNonZeroDecimalPart = false;

					// A fraction made only of zeros, as in "12.00px", is stored as integer 12.
					for (int i = indexOfDecimalSeparator + 1; i < numberSubstring.Length; i++)
					{
						if (numberSubstring[i] != '0')
						{
							isNonZeroDecimalPart = true;
							break;
						}
					}

					// i.e. multiple of 1 px stored in float
					if (!isNonZeroDecimalPart &&
					    int.TryParse(numberSubstring.Substring(0, indexOfDecimalSeparator), NumberStyles.Integer, CultureInfo.InvariantCulture, out int onlyIntegerPart))
					{
						result = new Length(unit, onlyIntegerPart);
						return true;
					}
				}

				// For example, "1.5em" is stored as a float.
				if (float.TryParse(numberSubstring, NumberStyles.Float, CultureInfo.InvariantCulture, out float specifiedUnitless))
				{
					result = FromValueWithUnit(specifiedUnitless, unit);
					return true;
				}
				else
				{
					result = UnitlessZero;
					return false;
				}
			}
		}

		public static Length Parse(string input)
		{
			if (TryParse(input, out Length result))
			{
				return result;
			}

			throw new ArgumentException("Failed to parse input.", "input");
		}
	}
}
