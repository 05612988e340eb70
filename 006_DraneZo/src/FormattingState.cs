/*
 * Holds a set of boolean flags, four FirstKind values and a RotationMode, and writes them through
 * a ContentWriter3 as one entry. Write records only what differs from the initial state, so
 * defaults and false flags leave no trace in the output.
 */
using System;

internal sealed class FormattingState : IndexedItem6
{
	private bool customStyle;

	/// <summary>
	/// Initial value of the four FirstKind fields; Write omits a field while it still equals this.
	/// </summary>
	private static readonly FirstKind DefaultKind = (FirstKind)1;

	/// <summary>
	/// Initial mode; Write omits the mode while it equals this.
	/// </summary>
	private static readonly RotationMode DefaultMode = (RotationMode)0;

	private bool underlined;

	private bool italic;

	private bool hidden;

	private bool locked;

	private bool visible;

	private bool enabled;

	private FirstKind firstValue = DefaultKind;

	private FirstKind secondValue = DefaultKind;

	private FirstKind thirdValue = DefaultKind;

	private FirstKind fourthValue = DefaultKind;

	private RotationMode mode = DefaultMode;

	internal FormattingState(GenerationContext context)
		: base(context)
	{
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public bool IsLocked()
	{
		return locked;
	}

	public void SetLocked(bool value)
	{
		locked = value;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetHidden(bool value)
	{
		hidden = value;
	}

	public bool IsItalic()
	{
		return italic;
	}

	public void SetItalic(bool value)
	{
		italic = value;
	}

	public bool IsUnderlined()
	{
		return underlined;
	}

	public void SetUnderlined(bool value)
	{
		underlined = value;
	}

	public RotationMode GetMode()
	{
		return mode;
	}

	public void SetMode(RotationMode value)
	{
		// Only modes 0, 1, 2 and 4 are accepted. Mode 3 or any other value throws and leaves the
		// current mode unchanged.
		switch (value)
		{
		case (RotationMode)0:
		case (RotationMode)1:
		case (RotationMode)2:
		case (RotationMode)4:
			mode = value;
			break;
		default:
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580250886));
		}
	}

	internal bool HasCustomStyle()
	{
		return customStyle;
	}

	internal void SetCustomStyle(bool value)
	{
		customStyle = value;
	}

	public FirstKind GetFourthValue()
	{
		return fourthValue;
	}

	public void SetFourthValue(FirstKind value)
	{
		fourthValue = value;
	}

	public FirstKind GetThirdValue()
	{
		return thirdValue;
	}

	public void SetThirdValue(FirstKind value)
	{
		thirdValue = value;
	}

	public FirstKind GetSecondValue()
	{
		return secondValue;
	}

	public void SetSecondValue(FirstKind value)
	{
		secondValue = value;
	}

	public FirstKind GetFirstValue()
	{
		return firstValue;
	}

	public void SetFirstValue(FirstKind value)
	{
		firstValue = value;
	}

	public override void Write(ContentWriter3 writer)
	{
		// The writer calls bracket the values: AddEntry and frfz run before the first value, and
		// frga and WriteTrailer run after the last.
		writer.AddEntry(this);
		writer.frfz();
		// Each FirstKind value is written by its display name, and only when it differs from
		// DefaultKind.
		if (firstValue != DefaultKind)
		{
			writer.frgb(StringDecoder2.GetString(1580251076), EnumDisplayNames.GetFirstKindName(firstValue));
		}
		if (secondValue != DefaultKind)
		{
			writer.frgb(StringDecoder2.GetString(1580251095), EnumDisplayNames.GetFirstKindName(secondValue));
		}
		if (thirdValue != DefaultKind)
		{
			writer.frgb(StringDecoder2.GetString(1580251110), EnumDisplayNames.GetFirstKindName(thirdValue));
		}
		if (fourthValue != DefaultKind)
		{
			writer.frgb(StringDecoder2.GetString(1580251126), EnumDisplayNames.GetFirstKindName(fourthValue));
		}
		// The mode is written only when customStyle is also set; a mode of 2 with customStyle
		// false produces no entry.
		if (customStyle && mode != DefaultMode)
		{
			writer.frgb(StringDecoder2.GetString(1580251014), EnumDisplayNames.GetSecondKindName(mode));
		}
		// Flags are written only when true, so a false flag and an unset one look the same in the
		// output.
		if (underlined)
		{
			writer.frgb(StringDecoder2.GetString(1580251045), underlined);
		}
		if (italic)
		{
			writer.frgb(StringDecoder2.GetString(1580251058), italic);
		}
		if (hidden)
		{
			writer.frgb(StringDecoder2.GetString(1580250718), hidden);
		}
		if (locked)
		{
			writer.frgb(StringDecoder2.GetString(1580250729), locked);
		}
		if (visible)
		{
			writer.frgb(StringDecoder2.GetString(1580250741), visible);
		}
		if (enabled)
		{
			writer.frgb(StringDecoder2.GetString(1580250630), enabled);
		}
		writer.frga();
		writer.WriteTrailer();
	}
}
