/*
 * Writes one form control, the shape in shapeHolder.brvk, as a single XML element. WriteControl
 * writes the declaration and the opening element, then a type attribute and settings chosen by
 * MsoDrawingType, then the linked cell and, for list and combo boxes, a list source from
 * sheetWriter.Context. The private helpers only add attributes, so they must run between the
 * opening element and WriteFullEndElement. Boolean flags are written only in one state, and
 * integers are converted with EnumStringConverter.adba.
 */
using System;
using System.Diagnostics;
using Aspose.Cells.Drawing;

internal sealed class FormControlWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private jet shapeHolder;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SheetSaveWriter sheetWriter;

	internal FormControlWriter(jet shapeHolder, SheetSaveWriter sheetWriter)
	{
		this.sheetWriter = sheetWriter;
		this.shapeHolder = shapeHolder;
	}

	internal override void WriteControl(XmlStreamWriter writer)
	{
		Shape shape = shapeHolder.brvk;
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.xjd(-301103462));
		writer.WriteEscapedAttribute(StringTable.xjd(-301380479), ConstantsHolder.Text4);
		// Each case writes the same type attribute key with its own value; check boxes and radio
		// buttons write theirs inside their helpers.
		switch (shape.MsoDrawingType)
		{
		case MsoDrawingType.ScrollBar:
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301103363));
			ScrollBar scrollBar = (ScrollBar)shape;
			WriteScrollSettings(writer, scrollBar.cegb, scrollBar.CurrentValue, scrollBar.Min, scrollBar.Max, scrollBar.IncrementalChange, scrollBar.PageChange, scrollBar.IsHorizontal, scrollBar.Shadow);
			break;
		}
		case MsoDrawingType.Spinner:
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301103384));
			Spinner spinner = (Spinner)shape;
			// Spinners reuse the scroll bar layout, with cepd() passed as the page value.
			WriteScrollSettings(writer, spinner.cepc, spinner.CurrentValue, spinner.Min, spinner.Max, spinner.IncrementalChange, spinner.cepd(), spinner.IsHorizontal, spinner.Shadow);
			break;
		}
		case MsoDrawingType.Button:
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301379123));
			if (((Button)shape).cdij)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301103387), StringTable.xjd(-301362082));
			}
			break;
		case MsoDrawingType.ListBox:
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301103402));
			WriteListBox(writer);
			break;
		case MsoDrawingType.GroupBox:
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301103421));
			// A false cekj() writes the same flag attribute that the scroll settings write for a
			// false Shadow.
			if (!shape.cekj())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301103560), StringTable.xjd(-301362082));
			}
			break;
		case MsoDrawingType.ComboBox:
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301103575));
			WriteComboBox(writer);
			break;
		case MsoDrawingType.CheckBox:
			WriteCheckBox(writer);
			break;
		case MsoDrawingType.RadioButton:
			WriteRadioButton(writer);
			break;
		default:
		{
			// Other control types take their type name from DrawingControlWriter.ControlTypeName.
			string value = DrawingControlWriter.ControlTypeName(shape);
			writer.WriteEscapedAttribute(StringTable.xjd(-301103474), value);
			break;
		}
		}
		// Written only when cehk is set; the value written is LinkedCell.
		if (shape.cehk != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103578), shape.LinkedCell);
		}
		if (shape.MsoDrawingType == MsoDrawingType.ListBox || shape.MsoDrawingType == MsoDrawingType.ComboBox)
		{
			// When capd returns null the list source attribute is left out.
			string value2 = sheetWriter.Context.capd(shape, shape.cehl);
			if (value2 != null)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301103593), value2);
			}
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}

	private void WriteRadioButton(XmlStreamWriter writer)
	{
		RadioButton radioButton = (RadioButton)shapeHolder.brvk;
		writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301103609));
		// An unselected radio button gets no checked attribute at all.
		if (radioButton.IsChecked)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301266058), StringTable.xjd(-301103501));
		}
		if (radioButton.ceem)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103387), StringTable.xjd(-301362082));
		}
		if (!radioButton.cekj())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103560), StringTable.xjd(-301362082));
		}
	}

	private void WriteCheckBox(XmlStreamWriter writer)
	{
		CheckBox checkBox = (CheckBox)shapeHolder.brvk;
		writer.WriteEscapedAttribute(StringTable.xjd(-301103474), StringTable.xjd(-301379287));
		// Unchecked matches no case and writes no checked attribute, while Checked and Mixed write
		// different values.
		switch (checkBox.CheckedValue)
		{
		case CheckValueType.Checked:
			writer.WriteEscapedAttribute(StringTable.xjd(-301266058), StringTable.xjd(-301103501));
			break;
		case CheckValueType.Mixed:
			writer.WriteEscapedAttribute(StringTable.xjd(-301266058), StringTable.xjd(-301103507));
			break;
		}
		if (checkBox.cdio)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103387), StringTable.xjd(-301362082));
		}
		if (!checkBox.cekj())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103560), StringTable.xjd(-301362082));
		}
	}

	private void WriteComboBox(XmlStreamWriter writer)
	{
		ComboBox comboBox = (ComboBox)shapeHolder.brvk;
		writer.WriteEscapedAttribute(StringTable.xjd(-301103527), EnumStringConverter.adba(comboBox.DropDownLines));
		writer.WriteEscapedAttribute(StringTable.xjd(-301103543), StringTable.xjd(-301103175));
		writer.WriteEscapedAttribute(StringTable.xjd(-301103179), EnumStringConverter.adba(comboBox.cdja));
		if (!comboBox.cekj())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103560), StringTable.xjd(-301362082));
		}
		// Converts to one-based and clamps at zero: SelectedIndex -1 gives 0 and index 2 gives 3.
		int value = Math.Max(0, comboBox.SelectedIndex + 1);
		writer.WriteEscapedAttribute(StringTable.xjd(-301103188), EnumStringConverter.adba(value));
	}

	/// <summary>
	/// Attribute order is fixed here, and horizontal and shadow each add an attribute in only one
	/// state.
	/// </summary>
	private void WriteScrollSettings(XmlStreamWriter writer, int size, int currentValue, int min, int max, int increment, int page, bool horizontal, bool shadow)
	{
		writer.WriteEscapedAttribute(StringTable.xjd(-301103179), EnumStringConverter.adba(size));
		if (horizontal)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103206), StringTable.xjd(-301362082));
		}
		writer.WriteEscapedAttribute(StringTable.xjd(-301103210), EnumStringConverter.adba(increment));
		writer.WriteEscapedAttribute(StringTable.xjd(-301377626), EnumStringConverter.adba(max));
		writer.WriteEscapedAttribute(StringTable.xjd(-301377636), EnumStringConverter.adba(min));
		if (!shadow)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103560), StringTable.xjd(-301362082));
		}
		writer.WriteEscapedAttribute(StringTable.xjd(-301306619), EnumStringConverter.adba(page));
		writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(currentValue));
	}

	private void WriteListBox(XmlStreamWriter writer)
	{
		ListBox listBox = (ListBox)shapeHolder.brvk;
		writer.WriteEscapedAttribute(StringTable.xjd(-301103179), EnumStringConverter.adba(listBox.cdum));
		// Only multi-select lists record their selected items.
		if (listBox.SelectionType == SelectionType.Multi)
		{
			if (listBox.cduo() != null && listBox.cduo().Count > 0)
			{
				// Indexes become one-based and are joined with a separator string, so selections 0
				// and 2 give "1", the separator, then "3".
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(NumberFormatter.FormatInt((ushort)listBox.cduo()[0] + 1));
				for (int i = 1; i < listBox.cduo().Count; i++)
				{
					stringBuilder.Append(StringTable.xjd(-301355181)).Append(NumberFormatter.FormatInt((ushort)listBox.cduo()[i] + 1));
				}
				writer.WriteEscapedAttribute(StringTable.xjd(-301103220), stringBuilder.ToString());
			}
			else
			{
				// An empty or missing selection still writes the attribute, with an empty value.
				writer.WriteEscapedAttribute(StringTable.xjd(-301103220), string.Empty);
			}
		}
		if (!listBox.Shadow)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301103560), StringTable.xjd(-301362082));
		}
		// Not clamped, so SelectedIndex -1 writes 0.
		int selected = listBox.SelectedIndex + 1;
		writer.WriteEscapedAttribute(StringTable.xjd(-301103188), EnumStringConverter.adba(selected));
		string newValue = StringTable.xjd(-301365076);
		// Unknown selection types get the same string as Single, which is also the initial value.
		switch (listBox.SelectionType)
		{
		case SelectionType.Single:
			newValue = StringTable.xjd(-301365076);
			break;
		case SelectionType.Multi:
			newValue = StringTable.xjd(-301103107);
			break;
		case SelectionType.Extend:
			newValue = StringTable.xjd(-301103127);
			break;
		default:
			newValue = StringTable.xjd(-301365076);
			break;
		}
		writer.WriteEscapedAttribute(StringTable.xjd(-301103142), newValue);
		writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(listBox.cdun()));
	}
}
