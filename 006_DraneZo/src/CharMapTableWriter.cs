/*
 * Writes one font as three linked parts: a font dictionary, a descriptor written by dcs, and a
 * character map built up in a kum. Glyphs come in through the TryMatch overloads, which ask the
 * IFontReader for an index and record it in a pso target. WriteContents then writes the
 * dictionary, the descriptor and the map in that order, and WriteToStream passes the reader's font
 * data to a stream. The font name is fixed in the constructor and can be prefixed with a tag made
 * by shifting characters.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class CharMapTableWriter : jar
{
	private readonly dcs descriptor;

	private readonly kum cmap;

	private readonly IFontReader fontReader;

	public CharMapTableWriter(hhk document, ncr resources, IStyleData style, phu font, sgp flags)
		: base(document, resources, style, font)
	{
		// When dcir() holds, dcim becomes 'F' followed by the formatted text with every character
		// code raised by 17, so a character of code n is written as code n + 17.
		if (dcir())
		{
			StringBuilder stringBuilder = ofw.dsop();
			stringBuilder.Append('F');
			string text = string.Format(StringTable3.evnc(561021686), dcip());
			for (int i = 0; i < text.Length; i++)
			{
				stringBuilder.Append((char)((ushort)text[i] + 17));
			}
			string text2 = stringBuilder.ToString();
			ofw.dsoq(stringBuilder);
			dcim = text2;
		}
		descriptor = new dcs(document, this);
		cmap = new kum(document);
		cpsr(paf<int, int>.dxor((int)flags, 4));
		// BuildFontName reads dcim, so the tag must already be assigned before this call.
		cpsc = BuildFontName();
		fontReader = style.Combine(cpsq(), !cpsq() && document.cgly().gisq() == (vgg)0);
		fontReader.FindChar('A');
	}

	internal bool TryMatch(string text, pso target)
	{
		bool flag = false;
		// The |= does not short-circuit, so every character is looked up and recorded even after a
		// hit; an empty string returns false.
		foreach (char ch in text)
		{
			flag |= TryMatch(ch, target);
		}
		return flag;
	}

	internal bool TryMatch(char ch, pso target)
	{
		int num = fontReader.FindChar(ch);
		// A non-negative index is recorded in target, and the result is true only when the index
		// is zero or negative: an index of 5 records 5 and returns false, while -1 records nothing
		// and returns true.
		if (num >= 0)
		{
			target.ebwz(num);
		}
		return num <= 0;
	}

	internal bool TryMatch(mnf glyph, pso target)
	{
		// Same rule as the character overload, but the lookup is keyed by the glyph's djow value
		// and djox instead of a character.
		int num = fontReader.AddName((int)glyph.djow(), glyph.djox());
		if (num >= 0)
		{
			target.ebwz(num);
		}
		return num <= 0;
	}

	public override void WriteToStream(Stream stream)
	{
		fontReader.Load(stream, false, cpsq());
	}

	internal string FormatMappingList(int defaultWidth)
	{
		StringBuilder stringBuilder = ofw.dsop();
		stringBuilder.Append('[');
		foreach (KeyValuePair<int, object> item in fontReader.GetValues())
		{
			int key = item.Key;
			int value = (int)item.Value;
			// Widths are scaled to 1000 units and truncated by the int cast, and entries equal to
			// defaultWidth are left out. With a default of 1000, an entry of value 36 and width
			// 500 adds cdat(36)[cdat(500)], and a font whose widths all equal the default gives
			// [].
			int width = (int)cpsa.ScaleByIndex(key, 1000f);
			if (width == defaultWidth)
			{
				continue;
			}
			stringBuilder.Append(gvz.cdat(value));
			stringBuilder.Append('[');
			stringBuilder.Append(gvz.cdat(width));
			stringBuilder.Append(']');
		}
		stringBuilder.Append(']');
		// The string is taken before the builder is handed back to ofw.dsoq.
		string result = stringBuilder.ToString();
		ofw.dsoq(stringBuilder);
		return result;
	}

	public override void WriteContents(rhf writer)
	{
		// The dictionary is written first and refers to the descriptor and the map through their
		// dciq values.
		WriteFontDictionary(writer);
		descriptor.WriteContents(writer);
		WriteCharMap(writer);
	}

	private string BuildFontName()
	{
		StringBuilder stringBuilder = ofw.dsop();
		if (!cpsq())
		{
			stringBuilder.Append(dcim);
			stringBuilder.Append('+');
		}
		stringBuilder.Append(cpss());
		// The combined case is tested first so that neither single-flag branch catches it.
		if (cpsh() && cpsg())
		{
			stringBuilder.Append(StringTable3.evnc(561021442));
		}
		else if (cpsh())
		{
			stringBuilder.Append(StringTable3.evnc(561021676));
		}
		else if (cpsg())
		{
			stringBuilder.Append(StringTable3.evnc(561021664));
		}
		// Every occurrence of this string-table text is removed from the whole name, including the
		// prefix.
		string result = stringBuilder.Replace(StringTable3.evnc(561409790), string.Empty).ToString();
		ofw.dsoq(stringBuilder);
		return result;
	}

	private void WriteFontDictionary(rhf writer)
	{
		// The elsk/elsl and ebwr/ebws calls are nested pairs around the entries, so keep them
		// balanced when adding entries.
		writer.elsk(this);
		writer.ebwr();
		writer.ebwt(StringTable3.evnc(561036599), StringTable3.evnc(561021034));
		writer.ebwt(StringTable3.evnc(561021054), StringTable3.evnc(561021637));
		writer.ebwt(StringTable3.evnc(561021525), StringTable3.evnc(561021656));
		writer.ebwt(StringTable3.evnc(561021007), string.Format(StringTable3.evnc(561021023), cpsc));
		writer.ebwt(StringTable3.evnc(561021610), string.Format(StringTable3.evnc(561145651), descriptor.dciq()));
		writer.ebwt(StringTable3.evnc(561021619), cmap.dciq());
		writer.ebws();
		writer.elsl();
	}

	private void WriteCharMap(rhf writer)
	{
		cmap.czwg(StringTable3.evnc(561435132));
		cmap.czwg(StringTable3.evnc(561435089));
		cmap.czwg(StringTable3.evnc(561435069));
		cmap.czwg(StringTable3.evnc(561435021));
		cmap.czwg(StringTable3.evnc(561435032));
		cmap.czwg(StringTable3.evnc(561435261));
		cmap.czwg(StringTable3.evnc(561435211));
		cmap.czwg(StringTable3.evnc(561435223));
		cmap.czwg(StringTable3.evnc(561021570));
		cmap.czwg(StringTable3.evnc(561021818));
		cmap.czwg(StringTable3.evnc(561435160));
		cmap.czwg(StringTable3.evnc(561435388));
		cmap.czwg(StringTable3.evnc(561435337));
		// The mappings sit between the fixed header and trailer lines, and cmap is written out
		// only after all lines have been added.
		WriteMappings();
		cmap.czwg(StringTable3.evnc(561435475));
		cmap.czwg(StringTable3.evnc(561435425));
		cmap.czwg(StringTable3.evnc(561435629));
		cmap.czwg(StringTable3.evnc(561435629));
		cmap.WriteContents(writer);
	}

	private void WriteMappings()
	{
		// ToList fixes the entries once, so the count line written first matches the entries that
		// follow it.
		List<KeyValuePair<int, string>> list = fontReader.GetNames().ToList();
		cmap.czwg(StringTable3.evnc(561021760), gvz.cdat(list.Count));
		foreach (KeyValuePair<int, string> item in list)
		{
			int key = item.Key;
			char[] chars = item.Value.ToCharArray();
			StringBuilder stringBuilder = ofw.dsop();
			foreach (char c in chars)
			{
				// Each character is encoded by gvz.cdbd and the pieces are joined with no
				// separators; the key is encoded the same way.
				stringBuilder.Append(gvz.cdbd(c));
			}
			cmap.czwg(string.Format(StringTable3.evnc(561435504), gvz.cdbd(key), stringBuilder));
			ofw.dsoq(stringBuilder);
		}
		cmap.czwg(StringTable3.evnc(561435459));
	}
}
