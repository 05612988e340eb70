/*
 * Holds a control's style values with their defaults, copies them between instances, and turns
 * ControlPropertyId values into bit masks. BitFromCode gives a single-bit mask for the listed
 * properties. HasFlag and SetFlag work on Bits through FlagMask, which reacts only to GroupName.
 */
namespace Aspose.Cells;

internal sealed class StyleProperties : ControlCommonData
{
	internal int Id;

	internal byte Category;

	internal byte Mode;

	internal char Symbol;

	internal int Scale = 1;

	internal int Number;

	internal int Offset = -1;

	internal int Step = 1;

	internal int Width = 8;

	internal int Order;

	internal byte Depth = 2;

	internal byte Weight;

	internal byte Alignment;

	internal byte Style;

	internal byte Shape;

	internal string Label;

	internal string Tag;

	internal int Bits;

	internal int Limit = -1;

	internal StyleProperties()
	{
		boqz = 746588187;
		bore = 2;
		borb = -2147483643;
	}

	/// <summary>
	/// Example: MaxLength maps to bit 3 and returns 8, and Reserved maps to bit 30 and returns 1
	/// &lt;&lt; 30. The highest bit used is 30, so a mask is never negative.
	/// </summary>
	internal static int BitFromCode(ControlPropertyId property)
	{
		int bit = 0;
		switch (property)
		{
		case ControlPropertyId.VariousPropertyBits:
			bit = 0;
			break;
		case ControlPropertyId.BackColor:
			bit = 1;
			break;
		case ControlPropertyId.ForeColor:
			bit = 2;
			break;
		case ControlPropertyId.MaxLength:
			bit = 3;
			break;
		case ControlPropertyId.BorderStyle:
			bit = 4;
			break;
		case ControlPropertyId.ScrollBars:
			bit = 5;
			break;
		case ControlPropertyId.DisplayStyle:
			bit = 6;
			break;
		case ControlPropertyId.MousePointer:
			bit = 7;
			break;
		case ControlPropertyId.Size:
			bit = 8;
			break;
		case ControlPropertyId.PasswordChar:
			bit = 9;
			break;
		case ControlPropertyId.ListWidth:
			bit = 10;
			break;
		case ControlPropertyId.BoundColumn:
			bit = 11;
			break;
		case ControlPropertyId.TextColumn:
			bit = 12;
			break;
		case ControlPropertyId.ColumnCount:
			bit = 13;
			break;
		case ControlPropertyId.ListRows:
			bit = 14;
			break;
		case ControlPropertyId.ColumnInfo:
			bit = 15;
			break;
		case ControlPropertyId.MatchEntry:
			bit = 16;
			break;
		case ControlPropertyId.ListStyle:
			bit = 17;
			break;
		case ControlPropertyId.ShowDropButtonWhen:
			bit = 18;
			break;
		case ControlPropertyId.DropButtonStyle:
			// Bit 19 is skipped: ShowDropButtonWhen takes 18 and DropButtonStyle takes 20.
			bit = 20;
			break;
		case ControlPropertyId.MultiSelect:
			bit = 21;
			break;
		case ControlPropertyId.Value:
			bit = 22;
			break;
		case ControlPropertyId.Caption:
			bit = 23;
			break;
		case ControlPropertyId.PicturePosition:
			bit = 24;
			break;
		case ControlPropertyId.BorderColor:
			bit = 25;
			break;
		case ControlPropertyId.SpecialEffect:
			bit = 26;
			break;
		case ControlPropertyId.MouseIcon:
			bit = 27;
			break;
		case ControlPropertyId.Picture:
			bit = 28;
			break;
		case ControlPropertyId.Accelerator:
			bit = 29;
			break;
		case ControlPropertyId.Reserved:
			bit = 30;
			break;
		// Unlisted properties return 0 directly without reaching the shift, so they get no mask
		// bit.
		default:
			return 0;
		}
		return 1 << bit;
	}

	/// <summary>
	/// Only GroupName maps to bit 0 and every other property gets 0, so for those HasFlag returns
	/// false and SetFlag leaves Bits unchanged.
	/// </summary>
	private int FlagMask(ControlPropertyId property)
	{
		if (property == ControlPropertyId.GroupName)
		{
			return 1;
		}
		return 0;
	}

	internal bool HasFlag(ControlPropertyId property)
	{
		return (Bits & FlagMask(property)) != 0;
	}

	internal void SetFlag(ControlPropertyId property)
	{
		Bits |= FlagMask(property);
	}

	/// <summary>
	/// Copies the base data first, then every field listed below. Bits and Limit are not among them
	/// and keep this instance's values.
	/// </summary>
	internal override void CopyFrom(ControlCommonData data, CopyOptions options)
	{
		base.CopyFrom(data, options);
		// The cast throws InvalidCastException if data is some other ControlCommonData subtype,
		// and by then the base copy has already run.
		StyleProperties source = (StyleProperties)(object)data;
		Id = source.Id;
		Category = source.Category;
		Mode = source.Mode;
		Symbol = source.Symbol;
		Number = source.Number;
		Scale = source.Scale;
		Offset = source.Offset;
		Step = source.Step;
		Width = source.Width;
		Order = source.Order;
		Depth = source.Depth;
		Weight = source.Weight;
		Alignment = source.Alignment;
		Style = source.Style;
		Shape = source.Shape;
		Label = source.Label;
		Tag = source.Tag;
	}
}
