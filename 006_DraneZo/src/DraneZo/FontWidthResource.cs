/*
 * Builds a font resource for PDF output that records which characters of the font are used in a
 * glyph subset. AddGlyphs and AppendGlyphEntries are called with text to look up glyph ids, and
 * the subset's character-to-glyph pairs later drive DescribeWidths, BuildCodeMap and SaveTable.
 * WriteResources writes the font dictionary, then the descriptor, then the character map. The
 * map's lines are added only while it is being written.
 */
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Rendering.Pdf;

namespace DraneZo;

internal sealed class FontWidthResource : yyo
{
	private readonly bxe fontDescriptor;

	private readonly lme toUnicodeMap;

	private readonly uen glyphSubset;

	public FontWidthResource(NodeOwner2 owner, FontStyle style, FontFace font, hfp options, zdp flags)
		: base(owner, style, font, options)
	{
		fontDescriptor = new bxe(owner, this);
		toUnicodeMap = new lme(owner);
		gkgz(nqq.dqkl((int)flags, 4));
		gkgk = __ndece39b83c9c97d61b237812();
		// The third argument is true only when gkgy() is false and the owner's compliance level is
		// Pdf15.
		glyphSubset = new uen(font, gkgy(), !gkgy() && owner.ehdp().bjfx() == PdfComplianceCore.Pdf15);
		glyphSubset.fipj('A');
	}

	internal bool AddGlyphs(string text, xat glyphs)
	{
		bool result = false;
		for (int i = 0; i < text.Length; i++)
		{
			char unicode = text[i];
			int glyphId = glyphSubset.fipj(unicode);
			// A negative id is skipped, while an id of zero is still added; both set the result,
			// so true means at least one character mapped to an id of zero or below.
			if (glyphId >= 0)
			{
				glyphs.fyws(glyphId);
			}
			if (glyphId <= 0)
			{
				result = true;
			}
		}
		return result;
	}

	internal bool AppendGlyphEntries(string text, int[] offsets, lme output)
	{
		bool result = false;
		for (int i = 0; i < text.Length; i++)
		{
			char unicode = text[i];
			int glyphId = glyphSubset.fipj(unicode);
			if (glyphId >= 0)
			{
				output.ddis(StringTable2.GetString2(2122308145));
				output.ddja(glyphId);
				output.ddiu(StringTable2.GetString2(2122308153));
				if (offsets != null)
				{
					kjm metrics = gkgi.dpqn().gwls(unicode);
					// The character's cwhl() metric minus its offset is scaled by gkgn; an offset
					// of int.MinValue writes a fixed string instead of a number.
					output.ddiu((offsets[i] == int.MinValue) ? StringTable2.GetString2(2122307855) : gkgn(metrics.cwhl() - offsets[i]).ToString());
				}
			}
			if (glyphId <= 0)
			{
				result = true;
			}
		}
		return result;
	}

	public override void SaveTable(Stream output)
	{
		glyphSubset.fipk(output, false, gkgy());
	}

	internal string DescribeWidths(int defaultWidth)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('[');
		// Only glyphs whose scaled width differs from defaultWidth are listed, each as its id
		// followed by the width in brackets; with defaultWidth 500, a glyph of width 500 adds
		// nothing.
		for (int i = 0; i < glyphSubset.fipm().Count; i++)
		{
			char character = (char)glyphSubset.fipm().Keys[i];
			int glyphId = glyphSubset.fipm().Values[i];
			kjm metrics = gkgi.dpqn().gwls(character);
			int width = gkgn(metrics.cwhl());
			if (width != defaultWidth)
			{
				stringBuilder.Append(IntegerParser.ajum(glyphId));
				stringBuilder.Append('[');
				stringBuilder.Append(IntegerParser.ajum(width));
				stringBuilder.Append(']');
			}
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	public override void WriteResources(NodeVisitor3 visitor)
	{
		WriteFontDictionary(visitor);
		fontDescriptor.__nfc9146ff93300c0e5b54a002(visitor);
		WriteCharacterMap(visitor);
	}

	protected override string __n681cbe21585effe559840d71()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('F');
		string text = string.Format(StringTable2.GetString2(2121875443), cchs());
		for (int i = 0; i < text.Length; i++)
		{
			// Each character of the formatted text is shifted up by 17 code points, so '0' (48)
			// becomes 'A' (65), and the result is prefixed with F.
			stringBuilder.Append((char)(text[i] + 17));
		}
		return stringBuilder.ToString();
	}

	private void WriteFontDictionary(NodeVisitor3 visitor)
	{
		// Entries use the descriptor's and map's ccht() values, so WriteResources must also write
		// both of those objects.
		visitor.fwid(this);
		visitor.fywk();
		visitor.fywm(StringTable2.GetString2(2121873586), StringTable2.GetString2(2121874719));
		visitor.fywm(StringTable2.GetString2(2121874699), StringTable2.GetString2(2121875424));
		visitor.fywm(StringTable2.GetString2(2121875280), StringTable2.GetString2(2121875437));
		visitor.fywm(StringTable2.GetString2(2121874810), string.Format(StringTable2.GetString2(2121874794), gkgk));
		visitor.fywm(StringTable2.GetString2(2121875423), string.Format(StringTable2.GetString2(2122043422), fontDescriptor.ccht()));
		visitor.fywm(StringTable2.GetString2(2121874998), toUnicodeMap.ccht());
		visitor.fywl();
		visitor.fwie();
	}

	private void WriteCharacterMap(NodeVisitor3 visitor)
	{
		toUnicodeMap.ddit(StringTable2.GetString2(2122278976));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279083));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279071));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279055));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279140));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279135));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279733));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279721));
		toUnicodeMap.ddit(StringTable2.GetString2(2121874983));
		toUnicodeMap.ddit(StringTable2.GetString2(2121874959));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279780));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279744));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279859));
		// The mapping section sits between fixed lines written before and after it, and the map
		// object goes to the visitor only once every line has been added.
		WriteCodeMappings();
		toUnicodeMap.ddit(StringTable2.GetString2(2122279469));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279451));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279535));
		toUnicodeMap.ddit(StringTable2.GetString2(2122279535));
		toUnicodeMap.__nfc9146ff93300c0e5b54a002(visitor);
	}

	private void WriteCodeMappings()
	{
		iaq map = BuildCodeMap();
		// The entry count comes first, then one line per map entry holding two ajuw-formatted
		// numbers.
		toUnicodeMap.ddit(StringTable2.GetString2(2121875045), IntegerParser.ajum(map.cjlv()));
		for (int i = 0; i < map.cjlv(); i++)
		{
			int code = map.cjmd(i);
			int value = (int)map.cjmc(i);
			toUnicodeMap.ddit(StringTable2.GetString2(2122279884), IntegerParser.ajuw(code), IntegerParser.ajuw(value));
		}
		toUnicodeMap.ddit(StringTable2.GetString2(2122279485));
	}

	private iaq BuildCodeMap()
	{
		iaq map = new iaq();
		for (int i = 0; i < glyphSubset.fipm().Count; i++)
		{
			int key = glyphSubset.fipm().Keys[i];
			int glyphId = glyphSubset.fipm().Values[i];
			// Reverses the subset's character-to-glyph pairs so that the map is keyed by glyph id.
			map[glyphId] = key;
		}
		return map;
	}
}
