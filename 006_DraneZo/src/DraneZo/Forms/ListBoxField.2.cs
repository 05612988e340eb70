/*
 * Implements a list-box form field. Its field dictionary is seeded on creation, and it redraws its
 * own appearance stream whenever the selection changes. BuildAppearanceOperators draws the
 * background, then a highlight band for each selected index, then one text line per option. Lines
 * run top-down at a fixed line height, with the font resolved from the normal appearance
 * resources, then the form's default resources, then a fallback. The export and import overrides
 * extend the base field data with the list-box type and the top index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DraneZo.Forms;

public sealed class ListBoxField : ChoiceField
{
	/// <summary>
	/// Reads 0 when the key is absent.
	/// </summary>
	public int TopIndex
	{
		get
		{
			return DictionaryValueReader.GetInt(GetFieldDictionary(), StringTable2.GetString(734420059), 0);
		}
		set
		{
			GetFieldDictionary().Set(StringTable2.GetString(734420059), (IDocumentNode)new PdfNumber((double)value));
		}
	}

	public override int Selected
	{
		set
		{
			// The base setter runs first, so the redraw sees the new selection.
			base.Selected = value;
			UpdateSelectionAppearance();
		}
	}

	public override int[] SelectedItems
	{
		set
		{
			base.SelectedItems = value;
			UpdateSelectionAppearance();
		}
	}

	/// <summary>
	/// After the base entries, adds fixed entries: a name, the number 4, an empty array, a
	/// dictionary holding a name and a zero number, and a characteristics dictionary whose array
	/// holds the single number 1. It then initializes the options and draws the initial appearance.
	/// </summary>
	internal override void InitializeFieldDictionary(IDataSource dataSource)
	{
		base.InitializeFieldDictionary(dataSource);
		GetFieldDictionary().Add(StringTable2.GetString(734328036), (IDocumentNode)new NameValue(StringTable2.GetString(734275332)));
		GetFieldDictionary().Add(StringTable2.GetString(734962982), (IDocumentNode)new PdfNumber(4.0));
		GetFieldDictionary().Add(StringTable2.GetString(734426769), (IDocumentNode)new ArrayObject(dataSource));
		DictionaryObject borderStyle = new DictionaryObject(dataSource);
		borderStyle.Set(StringTable2.GetString(734960278), (IDocumentNode)new NameValue(StringTable2.GetString(734960278)));
		borderStyle.Set(StringTable2.GetString(734960310), (IDocumentNode)new PdfNumber(0.0));
		GetFieldDictionary().Add(StringTable2.GetString(734275456), (IDocumentNode)borderStyle);
		DictionaryObject characteristics = new DictionaryObject(dataSource);
		ArrayObject colorComponents = new ArrayObject(dataSource);
		characteristics.Set(StringTable2.GetString(734273186), (IDocumentNode)colorComponents);
		colorComponents.Add((IDocumentNode)new PdfNumber(1.0));
		GetFieldDictionary().Add(StringTable2.GetString(734274843), (IDocumentNode)characteristics);
		DraneZo.Forms.Options.InitializeOptions(GetFieldDictionary());
		UpdateSelectionAppearance();
	}

	internal override void RebuildAppearance(DraneZo.Annotations.Annotation annotation)
	{
		base.RebuildAppearance(annotation);
		// Only the appearance stored under this key is rebuilt; its old operators are cleared
		// before new ones are added.
		XForm xForm = annotation.Appearance[StringTable2.GetString(734960382)];
		xForm.Contents.Clear();
		// The lock covers only the operator build and insert, and the finally block releases it
		// even if the build throws.
		Document.BeginLock();
		try
		{
			xForm.Contents.Add((ICollection<Operator>)BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceKey(StringTable2.GetString(734960382)), annotation));
		}
		finally
		{
			Document.EndLock();
		}
	}

	internal override bool HasListAppearance()
	{
		return true;
	}

	/// <summary>
	/// With a height of 100 and a line height of 14, option text baselines fall at 86, 72, 58 and
	/// so on, one line height apart.
	/// </summary>
	internal override List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceKey appearanceKey, DraneZo.Annotations.Annotation annotation)
	{
		List<Operator> operators = BuildBackgroundOperators(appearanceKey, annotation);
		Rectangle rotatedRect = annotation.RotatedRect;
		double lineHeight = 14.0;
		double fontSize = 12.0;
		string fontName = StringTable2.GetString(735013592);
		if (DefaultAppearance != null)
		{
			if (DefaultAppearance.FontSize > 0.0)
			{
				fontSize = DefaultAppearance.FontSize;
			}
			if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
			{
				fontName = DefaultAppearance.FontName;
			}
			// The line height follows the font size even when the default size of 12 is kept,
			// giving 14.
			lineHeight = fontSize + 2.0;
		}
		operators.Add(new Operators.GSave());
		operators.Add(new Operators.BMC(StringTable2.GetString(734275357)));
		operators.Add(new Operators.SelectFont(fontName, fontSize));
		operators.Add(new Operators.SetRGBColor(System.Drawing.Color.Black));
		double borderWidth = 0.0;
		if (Border != null)
		{
			borderWidth = Border.Width;
		}
		// Each non-negative entry draws a filled band whose bottom is the height minus line height
		// times index minus 2; entries of -1 are skipped.
		if (SelectedItems != null)
		{
			int[] selectedItems = SelectedItems;
			foreach (int selectedIndex in selectedItems)
			{
				if (selectedIndex != -1)
				{
					double top = rotatedRect.Height - lineHeight * (double)selectedIndex - 2.0;
					operators.Add(new Operators.SetRGBColor(0.6, 0.75, 0.8));
					operators.Add(new Operators.Re(0.0, top, rotatedRect.Width, lineHeight));
					operators.Add(new Operators.Fill());
				}
			}
		}
		double y = rotatedRect.Height - lineHeight;
		operators.Add(new Operators.SetRGBColor(System.Drawing.Color.Black));
		foreach (Option option in Options)
		{
			operators.Add(new Operators.BT());
			System.Drawing.Color textColor = System.Drawing.Color.Black;
			if (Color != null)
			{
				textColor = Color.ToRgb();
			}
			// Resolution is repeated for every option because a fallback can change the font name.
			Text.Font font = null;
			if (States[StringTable2.GetString(734960382)] != null && States[StringTable2.GetString(734960382)].GetResources().Fonts != null && States[StringTable2.GetString(734960382)].GetResources().Fonts.Contains(fontName))
			{
				font = States[StringTable2.GetString(734960382)].GetResources().Fonts[fontName];
			}
			else
			{
				FormInternals.Form.EnsureDefaultResources();
				if (FormInternals.Form.DefaultResources.Fonts.Contains(fontName))
				{
					font = FormInternals.Form.DefaultResources.Fonts[fontName];
				}
			}
			// The fallback overwrites fontName, so every later option also uses the fallback name.
			if (font == null)
			{
				fontName = StringTable2.GetString(735013592);
				font = Text.FontRepository.FindFont(StringTable2.GetString(734590504));
			}
			double textWidth = MeasureTextWidth(option.Name, font, fontSize);
			double x = 0.0;
			// With a width of 100, a text width of 40 and a border of 1: Left gives x = 3, Right
			// gives 59 and Center gives 30.
			switch (HorizontalAlignment)
			{
			case HorizontalAlignment.Left:
				x = borderWidth * 2.0 + 1.0;
				break;
			case HorizontalAlignment.Right:
				x = rotatedRect.Width - borderWidth - textWidth;
				break;
			case HorizontalAlignment.Center:
				x = (rotatedRect.Width - textWidth) / 2.0;
				break;
			default:
				throw new ArgumentException(StringTable2.GetString(734420034));
			}
			operators.Add(new Operators.SetRGBColor(textColor));
			operators.Add(new Operators.SelectFont(fontName, fontSize));
			operators.Add(new Operators.MoveTextPosition(x, y));
			operators.Add(new Operators.ShowText(option.Name));
			y -= lineHeight;
			operators.Add(new Operators.ET());
		}
		operators.Add(new Operators.EMC());
		operators.Add(new Operators.GRestore());
		return operators;
	}

	/// <summary>
	/// Prefers the font program's width. Otherwise it measures with the font itself, and a null
	/// font measures as 0, which Right alignment treats as empty text.
	/// </summary>
	private double MeasureTextWidth(string text, Text.Font font, double fontSize)
	{
		double result = 0.0;
		if (font != null)
		{
			if (font.ResolveProgram() != null)
			{
				result = font.ResolveProgram().GetStringWidth(text, fontSize);
			}
			else
			{
				result = font.MeasureString(text, (float)fontSize);
			}
		}
		return result;
	}

	internal override FieldExportData ExportFieldData(out DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers.FieldSerializationResult result, DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers.ExportFieldsOptions options)
	{
		FieldExportData data = base.ExportFieldData(out result, options);
		data.FieldType = FormFieldType.ListBox;
		// A missing rectangle marks the result as an error, but the data is still returned.
		if (data.Rectangle == null)
		{
			result.SetStatus(DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers.FieldSerializationStatus.Error, StringTable2.GetString(734426754));
		}
		// TopIndex is exported only when it is stored explicitly, so the implicit default of 0 is
		// not written.
		if (GetFieldDictionary().ContainsKey(StringTable2.GetString(734420059)))
		{
			data.TopIndex = TopIndex;
		}
		return data;
	}

	internal override DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers.FieldSerializationResult ImportFieldData(FieldExportData data, FieldImportOptions options)
	{
		DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers.FieldSerializationResult result = base.ImportFieldData(data, options);
		// Zero or negative imported values leave the current top index unchanged.
		if (data.TopIndex.HasValue && data.TopIndex.Value > 0)
		{
			TopIndex = data.TopIndex.Value;
		}
		if (data.Value != null)
		{
			Value = data.Value;
		}
		if (data.DefaultValue != null)
		{
			// The default value is stored through a FontNameDecoder built on the field dictionary,
			// not as a plain string.
			GetFieldDictionary().Set(StringTable2.GetString(734327983), (IDocumentNode)new FontNameDecoder((IDataSource)GetFieldDictionary(), data.DefaultValue));
		}
		// Common data is applied last, after the list-box-specific values.
		ImportCommonFieldData(data, options, result);
		return result;
	}
}
