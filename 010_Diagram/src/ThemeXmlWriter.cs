/*
 * Writes a ThemeProps object as a run of value elements through an XmlStreamWriter. WriteAll emits
 * twenty-three elements in a fixed order: the theme index and four scheme indices, four
 * quick-style colors, four quick-style matrices, quick-style type and variation, two variation
 * indices, then six sketch settings. Each element method is internal, so a single element can also
 * be written on its own. None of them opens or closes an enclosing element.
 */
using Aspose.Diagram;

internal sealed class ThemeXmlWriter
	{
		/// <summary>
		/// Source of every value, read when each write method runs, so the values present at call
		/// time are the ones written.
		/// </summary>
		private ThemeProps themeProps;

		/// <summary>
		/// Shared writer; nothing in this class flushes or closes it.
		/// </summary>
		private XmlStreamWriter writer;

		internal ThemeXmlWriter(ThemeProps e, XmlStreamWriter f)
		{
			themeProps = e;
			writer = f;
		}

		/// <summary>
		/// The order of these calls sets the element order in the output, so reordering them
		/// reorders the XML.
		/// </summary>
		internal void WriteAll()
		{
			WriteThemeIndex();
			WriteColorSchemeIndex();
			WriteConnectorSchemeIndex();
			WriteEffectSchemeIndex();
			WriteFontSchemeIndex();
			WriteQuickStyleLineColor();
			WriteQuickStyleFillColor();
			WriteQuickStyleShadowColor();
			WriteQuickStyleFontColor();
			WriteQuickStyleLineMatrix();
			WriteQuickStyleFillMatrix();
			WriteQuickStyleEffectsMatrix();
			WriteQuickStyleFontMatrix();
			WriteQuickStyleType();
			WriteQuickStyleVariation();
			WriteVariationColorIndex();
			WriteVariationStyleIndex();
			WriteSketchSeed();
			WriteSketchAmount();
			WriteSketchEnabled();
			WriteSketchLineWeight();
			WriteSketchLineChange();
			WriteSketchFillChange();
		}

		internal void WriteThemeIndex()
		{
			// Integer properties go through WriteIntValueElement, each under its own
			// table-supplied element name.
			writer.WriteIntValueElement(StringTable.GetString2(-231390747), themeProps.ThemeIndex);
		}

		internal void WriteColorSchemeIndex()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231390730), themeProps.ColorSchemeIndex);
		}

		internal void WriteConnectorSchemeIndex()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231390755), themeProps.ConnectorSchemeIndex);
		}

		internal void WriteEffectSchemeIndex()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231390816), themeProps.EffectSchemeIndex);
		}

		internal void WriteFontSchemeIndex()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231390840), themeProps.FontSchemeIndex);
		}

		internal void WriteQuickStyleLineColor()
		{
			// The four quick-style colors are written as plain integer values.
			writer.WriteIntValueElement(StringTable.GetString2(-231390826), themeProps.QuickStyleLineColor);
		}

		internal void WriteQuickStyleFillColor()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391112), themeProps.QuickStyleFillColor);
		}

		internal void WriteQuickStyleShadowColor()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391166), themeProps.QuickStyleShadowColor);
		}

		internal void WriteQuickStyleFontColor()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391194), themeProps.QuickStyleFontColor);
		}

		internal void WriteQuickStyleLineMatrix()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391224), themeProps.QuickStyleLineMatrix);
		}

		internal void WriteQuickStyleFillMatrix()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391213), themeProps.QuickStyleFillMatrix);
		}

		internal void WriteQuickStyleEffectsMatrix()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231390986), themeProps.QuickStyleEffectsMatrix);
		}

		internal void WriteQuickStyleFontMatrix()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391020), themeProps.QuickStyleFontMatrix);
		}

		internal void WriteQuickStyleType()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391041), themeProps.QuickStyleType);
		}

		internal void WriteQuickStyleVariation()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231391100), themeProps.QuickStyleVariation);
		}

		internal void WriteVariationColorIndex()
		{
			// The two variation indices are written as ints, like the scheme indices.
			writer.WriteIntValueElement(StringTable.GetString2(-231374994), themeProps.VariationColorIndex);
		}

		internal void WriteVariationStyleIndex()
		{
			writer.WriteIntValueElement(StringTable.GetString2(-231374992), themeProps.VariationStyleIndex);
		}

		internal void WriteSketchSeed()
		{
			// SketchSeed is written as an integer, while the sketch amount, line weight, line
			// change and fill change that follow are doubles.
			writer.WriteIntValueElement(StringTable.GetString2(-231375014), themeProps.SketchSeed);
		}

		internal void WriteSketchAmount()
		{
			// SketchAmount, SketchLineWeight, SketchLineChange and SketchFillChange all use
			// WriteDoubleValueElement.
			writer.WriteDoubleValueElement(StringTable.GetString2(-231375061), themeProps.SketchAmount);
		}

		internal void WriteSketchEnabled()
		{
			// SketchEnabled is the only property written with WriteBoolValueElement.
			writer.WriteBoolValueElement(StringTable.GetString2(-231375050), themeProps.SketchEnabled);
		}

		internal void WriteSketchLineWeight()
		{
			writer.WriteDoubleValueElement(StringTable.GetString2(-231375102), themeProps.SketchLineWeight);
		}

		internal void WriteSketchLineChange()
		{
			writer.WriteDoubleValueElement(StringTable.GetString2(-231374871), themeProps.SketchLineChange);
		}

		internal void WriteSketchFillChange()
		{
			writer.WriteDoubleValueElement(StringTable.GetString2(-231374864), themeProps.SketchFillChange);
		}
	}
