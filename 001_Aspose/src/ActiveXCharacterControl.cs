/*
 * A shape-backed control that keeps its data in a ComboControlData created at construction. It
 * turns property ids into single-bit masks and exposes a mnemonic character stored in that data;
 * the setter reports each change through cdgu.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;

internal sealed class ActiveXCharacterControl : ActiveXControl
{
	internal ActiveXCharacterControl(Shape shape)
		: base(shape)
	{
		cdgs = new ComboControlData();
	}

	public override ControlType Type => ControlType.Unknown;

	/// <summary>
	/// Each recognised id yields 1 &lt;&lt; bit: id 15 gives bit 24, which is 16777216, and id 53
	/// gives bit 0, which is 1. Any other id returns 0, a mask with no bit set.
	/// </summary>
	internal override int ToBitFlag(ControlPropertyId property)
	{
		int bit = 0;
		switch (property)
		{
		case (ControlPropertyId)53:
			bit = 0;
			break;
		case (ControlPropertyId)4:
			bit = 1;
			break;
		case (ControlPropertyId)3:
			bit = 2;
			break;
		case (ControlPropertyId)8:
			bit = 4;
			break;
		case (ControlPropertyId)54:
			bit = 5;
			break;
		case (ControlPropertyId)5:
			bit = 6;
			break;
		case (ControlPropertyId)55:
			bit = 8;
			break;
		case (ControlPropertyId)56:
			bit = 9;
			break;
		case (ControlPropertyId)64:
			bit = 10;
			break;
		case (ControlPropertyId)57:
			bit = 11;
			break;
		case (ControlPropertyId)58:
			bit = 12;
			break;
		case (ControlPropertyId)65:
			bit = 13;
			break;
		case (ControlPropertyId)59:
			bit = 15;
			break;
		case (ControlPropertyId)60:
			bit = 17;
			break;
		case (ControlPropertyId)14:
			bit = 18;
			break;
		case (ControlPropertyId)66:
			bit = 19;
			break;
		case (ControlPropertyId)61:
			bit = 20;
			break;
		case (ControlPropertyId)62:
			bit = 21;
			break;
		case (ControlPropertyId)63:
			bit = 22;
			break;
		case (ControlPropertyId)0:
			bit = 23;
			break;
		case (ControlPropertyId)15:
			bit = 24;
			break;
		default:
			return 0;
		}
		return 1 << bit;
	}

	public char Mnemonic()
	{
		return cdgs.borl;
	}

	public void Mnemonic(char mnemonic)
	{
		cdgs.borl = mnemonic;
		// Id 0 is the one that ToBitFlag maps to bit 23.
		cdgu((ControlPropertyId)0);
	}
}
