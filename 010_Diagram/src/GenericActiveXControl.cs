/*
 * ActiveXControl subclass that reports ControlType.Unknown and starts with a fresh ShapeSheetData
 * in acsj. It maps each supported PropertyId to a one-bit mask. Its character code is kept in
 * acsj.abec, and setting that code also calls acsl with PropertyId.Accelerator.
 */
using Aspose.Diagram.ActiveXControls;

internal sealed class GenericActiveXControl : ActiveXControl
{
	internal GenericActiveXControl(Aspose.Diagram.Shape shape) : base(shape)
	{
		acsj = new ShapeSheetData();
	}

	public override ControlType Type
	{
		get
		{
			return ControlType.Unknown;
		}
	}

	/// <summary>
	/// Returns 1 shifted left by the property's bit number: BorderStyle gives 1 &lt;&lt; 4 = 16,
	/// and VariousPropertyBits gives 1 &lt;&lt; 0 = 1. Any property not listed returns 0, which is
	/// no bit at all rather than bit 0. Bits 3, 7, 14 and 16 are not assigned here.
	/// </summary>
	internal override int MapFlagToBit(PropertyId property)
	{
		int bit = 0;
		PropertyId selected = property;
		switch (selected)
		{
			case PropertyId.VariousPropertyBits:
			{
				bit = 0;
				break;
			}

			case PropertyId.BackColor:
			{
				bit = 1;
				break;
			}

			case PropertyId.ForeColor:
			{
				bit = 2;
				break;
			}

			case PropertyId.BorderStyle:
			{
				bit = 4;
				break;
			}

			case PropertyId.ScrollBars:
			{
				bit = 5;
				break;
			}

			case PropertyId.DisplayStyle:
			{
				bit = 6;
				break;
			}

			case PropertyId.Size:
			{
				bit = 8;
				break;
			}

			case PropertyId.PasswordChar:
			{
				bit = 9;
				break;
			}

			case PropertyId.ListWidth:
			{
				bit = 10;
				break;
			}

			case PropertyId.BoundColumn:
			{
				bit = 11;
				break;
			}

			case PropertyId.TextColumn:
			{
				bit = 12;
				break;
			}

			case PropertyId.ColumnCount:
			{
				bit = 13;
				break;
			}

			case PropertyId.ColumnInfo:
			{
				bit = 15;
				break;
			}

			case PropertyId.ListStyle:
			{
				bit = 17;
				break;
			}

			case PropertyId.ShowDropButtonWhen:
			{
				bit = 18;
				break;
			}

			case PropertyId.SelectionMargin:
			{
				bit = 19;
				break;
			}

			case PropertyId.DropButtonStyle:
			{
				bit = 20;
				break;
			}

			case PropertyId.MultiSelect:
			{
				bit = 21;
				break;
			}

			case PropertyId.Value:
			{
				bit = 22;
				break;
			}

			case PropertyId.Accelerator:
			{
				bit = 23;
				break;
			}

			case PropertyId.PicturePosition:
			{
				bit = 24;
				break;
			}

			default:
			{
				return 0;
			}
		}

		return 1 << bit;
	}

	public char CharacterCode()
	{
		return acsj.abec;
	}

	public void CharacterCode(char value)
	{
		acsj.abec = value;
		// Accelerator is the property that MapFlagToBit maps to bit 23, mask 8388608; the call is
		// made after the new value is stored.
		acsl(PropertyId.Accelerator);
		return;
	}
}
