/*
 * Represents a radial or repeating radial gradient whose repeat flag, shape, position flag, size
 * kind and extent keyword are all packed into one byte. The position and the size values live in
 * separate fields, which are read only when their flag bits say so. The base CssValueList holds
 * the color stops: each Create overload validates the shape, passes the first two stops to the
 * base and appends the rest. Setters keep the bits and fields in step, ToString builds the
 * function text from them, and equality compares the byte, every field and the base list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Images;

internal sealed class RadialGradientShape : CssValueList, IEquatable<RadialGradientShape>, IEmbeddedImage, IImage
{

	#region Fields


	/// <summary>
	/// Bit 0 marks repeating and bits 1-2 hold the shape. Bit 3 is set when a position is stored.
	/// Bits 4-5 hold the size kind (0 none, 1 radius, 2 pair of lengths, 3 extent keyword), and
	/// bits 6-7 hold the extent.
	/// </summary>
	private byte flags;

	private BackgroundPosition2 endingPosition;

	private Length endingShapeSize;

	private LengthPair endingShapeSizePair;

	#endregion


	#region Constructors

	/// <summary>
	/// Initializes a new instance of the RadialGradientShape class.
	/// </summary>
	private RadialGradientShape(byte flags, BackgroundPosition2 endingPosition, Length endingShapeSize, LengthPair endingShapeSizePair, OptionalLength colorStop1, OptionalLength colorStop2)
		: base(colorStop1, colorStop2)
	{
		this.flags = flags;
		this.endingPosition = endingPosition;
		this.endingShapeSize = endingShapeSize;
		this.endingShapeSizePair = endingShapeSizePair;
	}

	/// <summary>
	/// Writes a size kind of 0 to 3 into bits 4-5 and leaves every other bit alone. For example,
	/// flags 0x83 with value 2 gives 0x83 &amp; ~0x30 | 0x20 = 0xA3.
	/// </summary>
	private void SetBitFlags(byte value)
	{
		var section = value << 4;
		var setValue = this.flags & ~0x30 | section;
		this.flags = (byte)setValue;
	}


	public bool IsRepeating()
	{
		return (this.flags & 0x01) == 0x01;
	}

	public void SetRepeating(bool value)
	{
		if (value)
		{
			this.flags |= 0x01;
		} else
		{
			this.flags &= 0xFE;
		}
	}

	public string FunctionName()
	{
		return string.Format(CultureInfo.InvariantCulture, "{0}radial{1}", this.IsRepeating() ? "repeating-" : string.Empty, "-gradient");
	}
	#endregion


	public EndingShapeType Shape()
	{
		// For example, flags 0x05 gives 0x04 >> 1 = 2, which is Ellipse, and bit 0 marks it as
		// repeating.
		return (EndingShapeType)(byte)((this.flags & 0x06) >> 1);
	}

	public void SetShape(EndingShapeType value)
	{
		if (!Enum.IsDefined(typeof(EndingShapeType), value))
		{
			throw new InvalidEnumArgumentException("value", (int)(byte)value, value.GetType());
		}

		if (this.Shape() == value)
		{
			return;
		}

		// The shape occupies bits 1-2, so Ellipse (2) becomes 0x04.
		byte section = (byte)((byte)value << 1);

		byte setValue = (byte)((byte)(this.flags & ~0x06) | section);
		// Keep the size when it is given by an extent keyword or the shape becomes Default.
		if (this.HasSizing() || (byte)value == 0)
		{
			this.flags = setValue;
		} else
		{
			// Otherwise reset the size when the shape type is changed
			var setSizeValue = (byte)(setValue & 0xCF);
			// 0xCF clears the size-kind bits, so afterwards HasRadius, HasSize and HasSizing are
			// all false. For example, turning a circle with a radius into an ellipse drops that
			// radius.
			this.flags = (byte)(setSizeValue);
			this.endingShapeSizePair = LengthPair.Default;
			this.endingShapeSize = Length.UnitlessZero;
		}
	}

	public bool HasPosition()
	{
		return (this.flags & 0x08) == 0x08;
	}

	public void SetHasPosition(bool value)
	{
		// Only clears the bit. The bit is set by SetPosition, which also stores the position, so
		// passing true has no effect.
		if (!value)
		{
			this.flags &= 0xF7;
		}
	}

	public BackgroundPosition2 Position()
	{
		if (!this.HasPosition())
		{
			// The position field holds BackgroundPosition2.Zero from Create until SetPosition
			// runs, so reading is refused while bit 3 is clear.
			throw new InvalidOperationException("The instance is not initialized");
		}
		return this.endingPosition;
	}

	public void SetPosition(BackgroundPosition2 value)
	{
		this.endingPosition = value;
		this.flags |= 0x08;
	}

	public bool HasKind()
	{
		return (this.flags & 0x30) != 0;
	}

	public bool ClearSize()
	{
		if (!this.HasKind())
		{
			return false;
		}
		// Sets the kind to 0 but leaves the stored size fields and the extent bits as they were.
		this.SetBitFlags(0x00);
		return true;
	}

	public bool HasRadius()
	{
		return (this.flags & 0x30) == 0x10;
	}

	public bool HasSize()
	{
		return (this.flags & 0x30) == 0x20;
	}

	public bool HasSizing()
	{
		return (this.flags & 0x30) == 0x30;
	}

	/// <summary>
	/// Returns a Length object representing a defined Length size.
	/// </summary>
	public Length Radius()
	{
		if (!this.HasRadius())
		{
			throw new InvalidOperationException("The current instance does not represent a Length size");
		}
		return this.endingShapeSize;
	}

	public void SetRadius(Length value)
	{
		if (value.IsNegative)
		{
			throw new ArgumentOutOfRangeException("value", value, "Ending Shape size cannot be negative.");
		}
		if (value.IsUnitlessNonZero)
		{
			throw new ArgumentOutOfRangeException("value", value, "Ending Shape size cannot be unitless non zero.");
		}
		if (value.UnitType == Length.Unit.Percent)
		{
			throw new ArgumentOutOfRangeException("value", value, "Ending Shape size cannot be percentage.");
		}
		// Circle and Default shapes accept a single radius. The length checks run first, so a
		// negative value throws ArgumentOutOfRangeException even for an ellipse.
		if (this.Shape() == EndingShapeType.Ellipse)
		{
			throw new InvalidOperationException("The shape is of ellipse type and shall have two sizes.");
		}
		this.SetBitFlags(0x01);
		this.endingShapeSize = value;
	}

	/// <summary>
	/// Returns the pair of sizes that defines the shape.
	/// </summary>
	public LengthPair Size()
	{
		if (!this.HasSize())
		{
			throw new InvalidOperationException("The current instance does not represent an Angle size");
		}
		return this.endingShapeSizePair;
	}

	public void SetSize(LengthPair value)
	{
		// Ellipse and Default shapes accept a pair of lengths, while Circle takes only a radius.
		if (this.Shape() == EndingShapeType.Circle)
		{
			throw new InvalidOperationException("The shape is of circle type and shall have one size.");
		}
		this.SetBitFlags(0x02);
		this.endingShapeSizePair = value;
	}

	/// <summary>
	/// Returns the extent keyword that defines extent of the shape.
	/// </summary>
	public Extent Sizing()
	{
		if (!this.HasSizing())
		{
			throw new InvalidOperationException("The current instance does not represent [Length Angle] size structure");
		}
		// The extent is the top two bits, so flags 0xB3 gives 2, which is FarthestSide.
		return (Extent)(byte)(this.flags >> 6);
	}

	public void SetSizing(Extent value)
	{
		if (!Enum.IsDefined(typeof(Extent), value))
		{
			throw new InvalidEnumArgumentException("value", (int)(byte)value, value.GetType());
		}

		// Keeps bits 0-5, writes the extent into bits 6-7 and then marks kind 3. For example,
		// FarthestSide (2) on flags 0x03 gives 0x03 | 0x80 = 0x83, which SetBitFlags turns into
		// 0xB3.
		var sectionB = this.flags & 0x3F;
		var sectionA = (byte)value << 6;
		var setValue = sectionB | sectionA;
		this.flags = (byte)setValue;
		this.SetBitFlags(0x03);
	}

	public string SerializeSize()
	{
		// Returns the text for whichever size kind is set, or an empty string when none is.
		if (this.HasRadius())
		{
			return this.Radius().SerializeDefault();
		} else if (this.HasSize())
		{
			return this.Size().SerializeDefault();
		} else if (this.HasSizing())
		{
			switch (this.Sizing())
			{
			case Extent.ClosestSide:
				return "closest-side";
			case Extent.ClosestCorner:
				return "closest-corner";
			case Extent.FarthestSide:
				return "farthest-side";
			case Extent.FarthestCorner:
				return "farthest-corner";
			}
		}

		return string.Empty;
	}
	#region Object Overrides


	/// <summary>
	/// Returns a String representation of the current instance.
	/// </summary>
	public override string ToString()
	{
		string shapeName;
		
		if (this.Shape() == EndingShapeType.Circle)
		{
			shapeName = "circle";
		} else if (this.Shape() == EndingShapeType.Ellipse)
		{
			shapeName = "ellipse";
		} else
		{
			shapeName = string.Empty;
		}
		string formattedShapeSizeName = SerializeSize();
		string formattedEndingPosition = this.HasPosition() ? "at " + this.Position().SerializeDefault() : string.Empty;


		// Joins parts with a space only when both sides are non-empty, and adds a comma only if
		// any part exists. A circle with extent farthest-side and no position gives
		// "radial-gradient(circle farthest-side," then the base text and ")". A Default shape with
		// nothing set gives "radial-gradient(" followed directly by the base text.
		if (shapeName != string.Empty && formattedShapeSizeName != string.Empty)
		{
			shapeName += " " + formattedShapeSizeName;
		} else 
		{
			shapeName += formattedShapeSizeName;
		}

		if (shapeName != string.Empty && formattedEndingPosition != string.Empty)
		{
			shapeName += " " + formattedEndingPosition;
		}
		else
		{
			shapeName += formattedEndingPosition;
		}
		if (shapeName != string.Empty)
		{
			shapeName += ",";
		}

		return string.Format(CultureInfo.InvariantCulture, "{0}({1}{2})", this.FunctionName(), shapeName, base.ToString());
	}

	/// <summary>
	/// Return  true if all elements have the same colors, positions and parameters
	/// </summary>
	internal static bool AllEqual(RadialGradientShape[] shapeValues)
	{
		if (shapeValues == null)
		{
			throw new ArgumentNullException("shapevalues");
		}

		if (shapeValues.Length < 2)
		{
			throw new ArgumentOutOfRangeException("shapeValues", shapeValues.Length, "Shape Value's length should be 2 or more.");
		}

		if (shapeValues.Length == 2)
		{
			return Equals(shapeValues[0], shapeValues[1]);
		}

		// Compares every pair, n(n-1)/2 calls for n items, and returns false at the first unequal
		// pair. For example, 4 items take up to 6 comparisons.
		for (int index = 0; index < shapeValues.Length - 1; index++)
		{
			RadialGradientShape a = shapeValues[index];
			for (int otherIndex = index + 1; otherIndex < shapeValues.Length; otherIndex++)
			{
				RadialGradientShape b = shapeValues[otherIndex];
				if (!Equals(a, b))
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Return true if only both objects have the same colors, positions and parameters
	/// </summary>
	static private bool Equals(RadialGradientShape value1, RadialGradientShape value2)
	{
		// The (object) casts make these reference comparisons. Using == here would call the
		// operator below, which calls this method again.
		if ((object)value1 == (object)value2)
		{
			return true;
		}

		if ((object)value1 == null || (object)value2 == null)
		{
			return false;
		}

		// Comparing the raw byte covers repeat, shape, position flag, size kind and extent in one
		// test.
		if (value1.flags != value2.flags)
		{
			return false;
		}

		if (value1.endingShapeSize != value2.endingShapeSize)
		{
			return false;
		}

		if (value1.endingShapeSizePair != value2.endingShapeSizePair)
		{
			return false;
		}

		if (value1.endingPosition != value2.endingPosition)
		{
			return false;
		}

		if (!CssValueList.AreEqual(value1, value2))
		{
			return false;
		}

		return true;
	}

	private static bool Equals(RadialGradientShape value1, object value)
	{
		if ((object)value1 == value)
		{
			return true;
		}
		if ((object)value1 == null)
		{
			return false;
		}

		// A value that is not a RadialGradientShape yields null here and compares unequal.
		RadialGradientShape other = value as RadialGradientShape;
		if (other == null)
		{
			return false;
		}

		return Equals(value1, other);
	}

	public static bool operator ==(RadialGradientShape value1, RadialGradientShape value2)
	{
		return Equals(value1, value2);
	}

	public static bool operator !=(RadialGradientShape value1, RadialGradientShape value2)
	{
		return !Equals(value1, value2);
	}

	public bool Equals(RadialGradientShape other)
	{
		return Equals(this, other);
	}

	public override bool Equals(object obj)
	{
		return Equals(this, obj);
	}
	#endregion


	#region Public static methods

	/// <summary>
	/// Returns a new radial gradient instance.
	/// </summary>
	public static RadialGradientShape Create(bool repeating, EndingShapeType shapeType, OptionalLength colorStop1, OptionalLength colorStop2)
	{
		if (!Enum.IsDefined(typeof(EndingShapeType), shapeType))
		{
			throw new InvalidEnumArgumentException("shapeType", (int)(byte)shapeType, shapeType.GetType());
		}

		// Repeating goes into bit 0 and the shape into bits 1-2, so a repeating Circle starts at
		// flags 0x03, with no position and no size kind.
		var flag1 = repeating ? 1 : 0;

		var setValue = (byte)shapeType << 1;

		return new RadialGradientShape((byte)(flag1 | setValue), BackgroundPosition2.Zero, Length.UnitlessZero, LengthPair.Default, colorStop1, colorStop2);
	}

	/// <summary>
	/// Returns a new radial gradient instance.
	/// </summary>
	public static RadialGradientShape Create(bool repeating, EndingShapeType shapeType, OptionalLength[] colorStops)
	{
		if (!Enum.IsDefined(typeof(EndingShapeType), shapeType))
		{
			throw new InvalidEnumArgumentException("shapeType", (int)(byte)shapeType, shapeType.GetType());
		}

		if (colorStops == null)
		{
			throw new ArgumentNullException("colorStops");
		}

		if (colorStops.Length < 2)
		{
			throw new ArgumentOutOfRangeException("colorStop", colorStops.Length, "The array should contain at least 2 colorstops.");
		}

		var flag1 = repeating ? 1 : 0;

		var setValue = (byte)shapeType << 1;
	
		RadialGradientShape shapeValues = new RadialGradientShape((byte)(flag1 | setValue), BackgroundPosition2.Zero, Length.UnitlessZero, LengthPair.Default, colorStops[0], colorStops[1]);
		// The first two stops go to the base constructor, and any further stops are appended in
		// array order.
		if (colorStops.Length > 2)
		{
			for (int index = 2; index < colorStops.Length; index++)
			{
				shapeValues.Append(colorStops[index]);
			}
		}
		return shapeValues;
	}

	/// <summary>
	/// Returns a new radial gradient instance.
	/// </summary>
	public static RadialGradientShape Create(bool repeating, EndingShapeType shapeType, SortedList<float, OptionalLength> colorStops)
	{
		if (colorStops == null)
		{
			throw new ArgumentNullException("colorStops");
		}

		if (colorStops.Count < 2)
		{
			throw new ArgumentOutOfRangeException("colorStops", colorStops.Count, "The collection should contain at least 2 color stop objects.");
		}

		// SortedList values come in ascending key order, so the stops are laid out by their float
		// key, not by insertion order. Shape validation happens in the Create overload called
		// below.
		IList<OptionalLength> orderedColorStops = colorStops.Values;

		RadialGradientShape shapeValue = Create(repeating, shapeType, orderedColorStops[0], orderedColorStops[1]);
		for (int index = 2; index < orderedColorStops.Count; index++)
		{
			shapeValue.Append(orderedColorStops[index]);
		}
		return shapeValue;
	}

	/// <summary>
	/// Returns a new instance from its string representation.
	/// </summary>
	public static RadialGradientShape Parse(string data)
	{
		ValueItemList items = ValueItemList.Empty;
		// Gives null when the parsed result is not a RadialGradientShape.
		return CssParser.ParseString(data, items) as RadialGradientShape;
	}
	#endregion


	/// <summary>
	/// Values 0 to 2 fit the two shape bits, bits 1-2.
	/// </summary>
	internal enum EndingShapeType : byte
	{
		Default = 0,
		Circle = 1,
		Ellipse = 2,
	}

	/// <summary>
	/// Values 0 to 3 fit the two extent bits, bits 6-7.
	/// </summary>
	internal enum Extent : byte
	{
		ClosestSide = 0,
		ClosestCorner = 1,
		FarthestSide = 2,
		FarthestCorner = 3,
	}
}
