/// <summary>
/// Fills summary fields of a font's post table from its cmap and per-glyph data. Initialize runs
/// ApplyFontMetrics only when both tables exist. ApplyFontMetrics sets a flag, stores the lowest
/// and highest cmap codes, and averages nonzero per-glyph values through bony. It then fills two
/// fields that are still zero from the glyphs for codes 72 and 32, and stores 2 or 0 depending on
/// one more table. The remaining helpers reverse ranges of paired double arrays in glyph data.
/// </summary>
internal sealed class FontMetricsBuilder : IInitializable {
	private FontFile2 font;

	public FontMetricsBuilder(FontFile2 A_1) {
		font = A_1;
	}

	public void Initialize() {
		CmapTable3 cmap = font.__n0b73f6506d65c31e0cda82bf().flzr().cgvz();
		PostTable post = font.__n0b73f6506d65c31e0cda82bf().fmaj();
		if (cmap != null && post != null) {
			ApplyFontMetrics(post, cmap, font.__n0b73f6506d65c31e0cda82bf().flzl());
		}
	}

	public void ApplyFontMetrics(PostTable A_1, CmapTable3 A_2, TransformRecord A_3) {
		A_1.bvdj(true);
		char c = '\uffff';
		char c2 = '\0';
		foreach (uint item in A_2.GetIds()) {
			// Codes above 0xFFFF are clamped to 0xFFFF. With no codes, the low bound stays 0xFFFF
			// and the high bound stays 0.
			char c3 = (char)System.Math.Min(item, 0xFFFFu);
			if (c > c3) {
				c = c3;
			}
			if (c2 < c3) {
				c2 = c3;
			}
		}
		A_1.czuj(c);
		A_1.czuk(c2);
		bony(A_1, A_3);
		// These fields are written only while still zero, so values already present are kept.
		if (A_1.czub() == 0) {
			Glyph glyph = new Version2(A_2.MapId(72u));
			if (!ValueHelpers.IsNullOrDefault(glyph)) {
				A_1.czul((short)font.__n2b4c2905951a8ac0c67caecf().__nfeacc4eca2be6d90f07859b8(glyph).ghfc());
			}
		}
		if (A_1.czue() == 0) {
			Glyph glyph2 = new Version2(A_2.MapId(32u));
			if (!ValueHelpers.IsNullOrDefault(glyph2)) {
				A_1.czum(32);
			}
		}
		int num = ((font.__n0b73f6506d65c31e0cda82bf().flzz() != null) ? 2 : 0);
		A_1.czuo((ushort)num);
	}

	private void bonx(char[] A_1, PostTable A_2, TransformRecord A_3) {
		if (A_3 == null) {
			return;
		}
		double num = 0.0;
		int num2 = 0;
		char[] array = A_1;
		foreach (char ch in array) {
			Glyph glyph = font.__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34(ch);
			if (!ValueHelpers.IsNullOrDefault(glyph)) {
				num += font.__n2b4c2905951a8ac0c67caecf().__n73fc26e4ca419fdd009bc93a(glyph);
				num2++;
			}
		}
		if (num2 != 0) {
			num /= (double)num2;
			A_2.czun((short)num);
		}
	}

	/// <summary>
	/// Glyphs whose gryy value is 0 are left out. The sum is truncated to int before integer
	/// division, so values 3, 0 and 4 give 7 / 2 = 3.
	/// </summary>
	private void bony(PostTable A_1, TransformRecord A_2) {
		if (A_2 != null && font.__n0b73f6506d65c31e0cda82bf().flzv() != null) {
			double num = 0.0;
			int num2 = 0;
			for (int i = 0; i < font.__nd9e3338f24ae04757f37b9fd(); i++) {
				int num3 = PageInfoFactory.gryy(font, i);
				if (num3 != 0) {
					num += (double)num3;
					num2++;
				}
			}
			if (num2 != 0) {
				int num4 = (int)num / num2;
				A_1.czun((short)num4);
			}
		}
	}

	/// <summary>
	/// Glyph 0 goes to the first map when present. Later glyphs go to the second map only when booa
	/// reversed part of them, and gokl runs only if that map is non-empty.
	/// </summary>
	private void bonz(zmm A_1) {
		System.Collections.Generic.SortedDictionary<int, GlyphMetrics> sortedDictionary = new System.Collections.Generic.SortedDictionary<int, GlyphMetrics>();
		System.Collections.Generic.SortedDictionary<int, GlyphMetrics> sortedDictionary2 = new System.Collections.Generic.SortedDictionary<int, GlyphMetrics>();
		GlyphMetrics metrics = A_1.__na85faa1f775366d386a05b57(0u);
		if (metrics != null) {
			sortedDictionary.Add(0, metrics);
		}
		for (int i = 1; i < font.__nd9e3338f24ae04757f37b9fd(); i++) {
			metrics = A_1.__na85faa1f775366d386a05b57((uint)i);
			if (metrics == null) {
				continue;
			}
			if (!booa(metrics)) {
				sortedDictionary.Add(i, metrics);
				continue;
			}
			sortedDictionary2.Add(i, metrics);
		}
		if (sortedDictionary2.Count != 0) {
			A_1.gokl(sortedDictionary, sortedDictionary2);
		}
	}

	private bool booa(GlyphMetrics A_1) {
		ItemSource source = A_1.__nda29ba5fd5be857f681052d8() as ItemSource;
		bool result = false;
		if (source == null) {
			return result;
		}
		if (source.czbk.Length != 0) {
			return result;
		}
		for (int i = 0; i < source.czbc; i++) {
			jcx jcx = new jcx(source, i);
			if (!jcx.cgxb()) {
				boob(source, jcx.cgwz + 1, jcx.cgxa);
				A_1.__nc47c948f82c350734e017e2d(source);
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Swaps czbg and czbh together from A_2 to A_3 inclusive. For 1 and 4 it swaps 1 with 4 and 2
	/// with 3; it does nothing when A_2 &gt;= A_3.
	/// </summary>
	private void boob(ItemSource A_1, int A_2, int A_3) {
		int num = A_2;
		int num2 = A_3;
		while (num < num2) {
			double num3 = A_1.czbg[num];
			double num4 = A_1.czbh[num];
			A_1.czbg[num] = A_1.czbg[num2];
			A_1.czbh[num] = A_1.czbh[num2];
			A_1.czbg[num2] = num3;
			A_1.czbh[num2] = num4;
			num++;
			num2--;
		}
	}
}
