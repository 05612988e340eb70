/*
 * Converts a shape's text effect settings into ordinary text body formatting. The shape's own fill
 * and line are replaced with new formats of type None. The text is then laid out as word art with
 * preset geometry adjustments. After that, the effect's text, alignment, size, style, kerning,
 * spacing and font names are copied onto text body entries 0 and 1, and ArcMath applies the fill
 * and shadow.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class ShapeTextEffectApplier
{
	internal static void ApplyTextEffects(Shape shape)
	{
		shape.GetShapeData().Fill = new FillFormat(shape.GetShapeData(), shape.GetShapeData().Owner);
		shape.GetShapeData().Fill.FillType = FillType.None;
		shape.GetShapeData().Line = new LineFormat(shape.GetShapeData(), shape.GetShapeData().Owner);
		shape.GetShapeData().Line.FillType = FillType.None;
		ShapeTextEffectApplier.ApplyTextLayout(shape);
		TextEffectFormat textEffect = shape.TextEffect;
		shape.Text = textEffect.Text.Replace(StringTable.GetString(-301432539), string.Empty);
		FontSettingCollection textBody = shape.TextBody;
		textBody[0].SetTextAlignment(TextEffectFormat.ConvertAlignment(textEffect.GetAlignment()));
		FontSetting fontSetting = textBody[1];
		fontSetting.TextOptions.Size = textEffect.FontSize;
		if (textEffect.FontItalic)
		{
			fontSetting.TextOptions.IsItalic = true;
		}
		if (textEffect.FontBold)
		{
			fontSetting.TextOptions.IsBold = true;
		}
		if (textEffect.HasKerning())
		{
			fontSetting.TextOptions.Kerning = 0.1;
		}
		double spacing = textEffect.GetSpacing();
		// A spacing of 1 gives zero. Below 1 the reduction is halved, and above 1 the full excess
		// scales the font size. For example, with FontSize 20, spacing 0.8 gives 20 × -0.2 / 2 =
		// -2 and spacing 1.5 gives 10.
		if (spacing < 1.0)
		{
			fontSetting.TextOptions.Spacing = textEffect.FontSize * (spacing - 1.0) / 2.0;
		}
		else if (spacing == 1.0)
		{
			fontSetting.TextOptions.Spacing = 0.0;
		}
		else
		{
			fontSetting.TextOptions.Spacing = textEffect.FontSize * (spacing - 1.0);
		}
		fontSetting.TextOptions.GetFontNames().SetFont(AutoNumberScheme.Latin, textEffect.FontName);
		fontSetting.TextOptions.GetFontNames().SetFont(AutoNumberScheme.EastAsian, textEffect.FontName);
		ArcMath.ApplyEffect(shape, fontSetting.TextOptions.Fill);
		ArcMath.ApplyEffect(shape, fontSetting.TextOptions.Shadow);
	}

	private static void ApplyTextLayout(Shape shape)
	{
		ShapeTextAlignment textAlignment = shape.TextBody.TextAlignment;
		textAlignment.SetWordArt(true);
		textAlignment.IsTextWrapped = false;
		new ShapeFormatter(shape).Format();
		textAlignment.GetPresetGeometry().SetShapeType(shape.AutoShapeType);
		ShapeOptions options = shape.GetShapeOptions();
		int optionCount = (options == null) ? 0 : options.CountOptions();
		if (optionCount > 0 && options != null)
		{
			int guideNumber = 1;
			// Option ids 327 to 336 are probed. Each one present becomes a guide, numbered from 1
			// when the shape has more than one option of any kind and left unnumbered otherwise.
			for (int id = 327; id <= 336; id++)
			{
				if (options.HasOptionId(id))
				{
					int adjust = options.GetOptionById(id);
					string name;
					if (optionCount > 1)
					{
						name = StringTable.GetString(-301429018) + NumberFormatter.Format(guideNumber);
					}
					else
					{
						name = StringTable.GetString(-301429018);
					}
					// Rescales from 21600 to 100000 and truncates; for example, an adjust value of
					// 10800 becomes 50000.
					textAlignment.GetPresetGeometry().ShapeAdjustValues.AddGuide(new ShapeGuide(name, NumberFormatter.Format((int)((double)adjust / 21600.0 * 100000.0))));
					guideNumber++;
				}
			}
		}
		// The layout effect is applied only when ShapeTextLayout reports one.
		ShapeTextLayout layout = new ShapeTextLayout(shape);
		if (layout.HasLayout())
		{
			ArcMath.ApplyEffect(shape, layout, textAlignment.GetBodyProperties());
		}
	}
}
