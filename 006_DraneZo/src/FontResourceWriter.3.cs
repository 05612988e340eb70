/*
 * Writes the font and image objects for a page. The constructor derives a style and a decoder from
 * the font program. The overridden steps then emit a font dictionary, an optional character map
 * stream and an image stream, each named from one shared path prefix plus a suffix. WriteMetadata
 * adds references to the font dictionary and, when ehip() is true, to the character map, using the
 * same string-table suffixes that WriteResources uses as object names. The font dictionary in turn
 * references the image object that Finish writes through WriteImage, so these names must stay in
 * step across the methods.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

/// <summary>
/// The page text fragment.
/// </summary>
internal sealed class FontResourceWriter : qps
{
	/// <summary>
	/// Raw image bytes, kept until Finish, where WriteImage passes them through ScopeResolver.cfny
	/// before writing them.
	/// </summary>
	byte[] imageData;
	internal FontProgram GlyphSource;
	/// <summary>
	/// Derived from the font program in the constructor; it supplies the values written by
	/// WriteFontDictionary and is also used to transform the image bytes.
	/// </summary>
	BorderStyle2 style;
	/// <summary>
	/// Built from style and its font in the constructor, and read only when the character map is
	/// written.
	/// </summary>
	lvy fontDecoder;

	/// <summary>
	/// Initializes a new instance of the <see cref="FontResourceWriter" /> class.
	/// </summary>
	/// <param name="options">The object writer.</param>
	/// <param name="unitChecker">The unit checker.</param>
	/// <param name="pageNum">The page num.</param>
	/// <param name="imageBytes">The image bytes.</param>
	public FontResourceWriter(ObjectWriter options, string pageNum, byte[] imageBytes, EncodingProvider controller, ElementNode2 unitChecker, FontProgram tesseractPage)
		: base(options, pageNum, controller, unitChecker)
	{
		this.imageData = imageBytes;
		this.GlyphSource = tesseractPage;
		// The order of these steps matters: style must exist before the font and the decoder can
		// be derived from it.
		style = ScopeResolver.cfnz(tesseractPage);
		dpc font = style.ecwm()
			.dmal();
		fontDecoder = ScopeResolver.cfod(style, font);
	}

	protected internal override void PrepareCore()
	{
		base.PrepareCore();
	}

	protected internal override void BuildGlyphMaps()
	{
		if (GlyphSource.bonc() != null)
		{
			// When a glyph source is present, both 256-slot tables are rebuilt from its glyphs.
			// Every name slot starts with the same default string and every char slot starts as
			// '\0'.
			gmnl = new char[256];
			gmnm = Enumerable.Repeat(StringTable2.ezih(936697714), 256).ToArray();
			Dictionary<string, IColorSampler> glyphs = GlyphSource.__n117649cb0da2672090f9c4b7();
			foreach (string name in glyphs.Keys)
			{
				var glyph = (PathGlyph)glyphs[name];
				// Only codes 0 to 254 are stored, so a glyph with code 255 leaves the defaults in
				// place. If two names share a code, the one enumerated last wins. The cast above
				// throws InvalidCastException for any value that is not a PathGlyph.
				if (glyph.__n597d3c7e9ac8a2eabbd715bc() < 255)
				{
					gmnl[glyph.__n597d3c7e9ac8a2eabbd715bc()] = glyph.__n597d3c7e9ac8a2eabbd715bc();
					gmnm[glyph.__n597d3c7e9ac8a2eabbd715bc()] = name;
				}
			}
		}
		else
		{
			base.BuildGlyphMaps();
		}
	}

	protected internal override void WriteMetadata(DictionaryObject xDocument)
	{
		xDocument.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627854), ehij.__nac9ceb41c5d9ced1cfa319f6(__n4c8fdbccf77d499cc8d0dced()));
		// The second and fourth entries are added only when ehip() is true, which matches
		// WriteResources writing the character map under the same condition.
		if (ehip())
			xDocument.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936789444), ehij.__nac9ceb41c5d9ced1cfa319f6(StringTable2.ezih(936627871)));

		// The target name is the path prefix plus the same suffix WriteFontDictionary uses, so the
		// reference points at the dictionary written there.
		xDocument.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627873), ehij.__n468f3dc304cf5380b99fef2d(__n42f9ba6969be94fca1f582b0() + StringTable2.ezih(936627873)));
		if (ehip())
			xDocument.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627892), ehij.__n468f3dc304cf5380b99fef2d(__n42f9ba6969be94fca1f582b0() + StringTable2.ezih(936627892)));
	}

	protected internal override void WriteResources()
	{
		WriteFontDictionary(ehij, __n42f9ba6969be94fca1f582b0(), style, __n4c8fdbccf77d499cc8d0dced(), __nce8f6da325eefb5018ba0116());
		if (ehip())
			WriteCharacterMap(ehij, __n42f9ba6969be94fca1f582b0(), fontDecoder);
	}

	internal static void WriteFontDictionary(ObjectWriter xmlWriter, string xmlPath, BorderStyle2 tType, string text, RectangleF rect)
	{
		var x = xmlWriter.__n9e3d2666b84d2612aff3367c(xmlPath + StringTable2.ezih(936627873));
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936656685), xmlWriter.__nac9ceb41c5d9ced1cfa319f6(StringTable2.ezih(936627873)));
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627780), (double)tType.ecwv());
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627799), (double)tType.ecww());
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936789050), xmlWriter.__nac9ceb41c5d9ced1cfa319f6(text));
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627809), FontResourceWriter.GetFontFlags(tType.ecwm()));
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936888055), tType.ecwm().dlzz());
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936789319), (double)tType.ecwm().dmad());
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627837), 80);
		// The rectangle is stored as corner coordinates: X=10, Y=20, Width=100, Height=50 gives
		// [10, 20, 110, 70].
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936789033), new double[] { rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height });
		// References the image stream that WriteImage later creates under the same path suffix.
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627721), xmlWriter.__n468f3dc304cf5380b99fef2d(xmlPath + StringTable2.ezih(936627721)));
		// The object is handed back to the writer only after all its entries are set.
		xmlWriter.__n05ca187a3f76ec0ec588f772(x);
	}

	internal static void WriteCharacterMap(ObjectWriter xmlWriter, string xmlPath, lvy tessFontDecoder)
	{
		// The fixed opening lines come first, then the mapping entries from WriteCmapEntries, then
		// the fixed closing lines; the entries must sit between the two groups.
		var x = xmlWriter.__nd05ba69898299c8ca8c48e21(xmlPath + StringTable2.ezih(936627892), new string[] { StringTable2.ezih(936635588), StringTable2.ezih(936635600) });
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690107));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690000));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690020));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690036));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936689951));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936689956));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690382));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690386));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936543966));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936543990));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690335));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936627737));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690248));
		WriteCmapEntries(x, tessFontDecoder);
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690646));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690656));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690580));
		x.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690580));

		xmlWriter.__n05ca187a3f76ec0ec588f772(x);
	}

	private static void WriteCmapEntries(hbx xDocument, lvy tessFontDecoder)
	{
		var cmap = ScopeResolver.cfoc(tessFontDecoder, true);
		// A count line comes before the entries; with zero entries, only this line and the closing
		// line are written.
		xDocument.__n94b9db9b40c754ceb1dccfbf(string.Format(StringTable2.ezih(936543896), ValueFormatter.bvwt(cmap.bqfm())));
		for (var i = 0; i < cmap.bqfm(); ++i)
		{
			var unicode = cmap.bqfu(i);
			// unchecked makes the int conversion wrap instead of throw when the value does not
			// fit, even under checked arithmetic.
			var glyph = unchecked((int) cmap.bqft(i));
			xDocument.__n94b9db9b40c754ceb1dccfbf(string.Format(StringTable2.ezih(936690231), ValueFormatter.bvxb(unicode), ValueFormatter.bvxd(glyph)));
		}
		
		xDocument.__n94b9db9b40c754ceb1dccfbf(StringTable2.ezih(936690630));
	}

	/// <summary>
	/// Empty override, so the base implementation is not run.
	/// </summary>
	protected internal override void OnOptionsChanged(ICharFormatter writer)
	{
	}

	protected internal override void Finish()
	{
		base.Finish();
		// The base steps run first, and the image stream is written last.
		WriteImage();
	}

	private void WriteImage()
	{
		byte[] img = imageData;

		// The stored bytes are replaced by the result of cfny on style and the raw image, and that
		// result is what gets written and measured.
		img = ScopeResolver.cfny(style, imageData);

		var x = ehij.__nd05ba69898299c8ca8c48e21(__n42f9ba6969be94fca1f582b0() + StringTable2.ezih(936627721), new string[] { StringTable2.ezih(936635588), StringTable2.ezih(936635600) });
		// The length entry references a separate object named after this stream. That object's
		// value is set only at the end, once the final byte count is known.
		x.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936627754), ehij.__n468f3dc304cf5380b99fef2d(x.__nff9878936f90576caca52199() + StringTable2.ezih(936627748)));

		x.bzew(img);
		ehij.__n05ca187a3f76ec0ec588f772(x);
		// Writes img.Length under the name referenced above, for example 4096 for a 4096-byte
		// result.
		ehij.__ndfbf7956ecfea2833454dffb(x.__nff9878936f90576caca52199() + StringTable2.ezih(936627748), img.Length);
	}

	/// <summary>
	/// Empty override, so the base implementation is not run.
	/// </summary>
	protected internal override void ProcessPath(string line, GraphicsPath path, GlyphMetrics lineInfo)
	{
	}

	protected internal override string __n0b8a5dcad46a29a7ffc89b63()
	{
		return StringTable2.ezih(936697142);
	}

	internal static int GetFontFlags(FontDescriptor2 u)
	{
		int ret = 0x20; // non-symbolic
		// Bold and italic together give 0x20 | 0x40 | 0x40000 = 262240; with neither style the
		// result stays 32.
		if ((u.dlyu() & FontStyle.Italic) != 0)
			ret |= 1 << 6;
		if ((u.dlyu() & FontStyle.Bold) != 0)
			ret |= 1 << 18;
		return ret;
	}
}
