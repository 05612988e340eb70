/// <summary>
/// Builds the 256-entry code-to-character table for a simple font and resolves character codes to
/// glyph references. Clear picks a base key table in this order: the named encoding, then the
/// font's own encoding, then a fallback handler, and any differences are layered on top. It then
/// turns each code's glyph name into a character through a chain of lookups and copies the results
/// into egrg's context. GetSpan and IsModeActive read GetEncoding(), which is normally the key
/// table but is replaced by the font's own encoding for one kind of embedded font.
/// TransliterateChar falls back to GetSpan when the base mapping gives nothing.
/// </summary>
internal sealed class CustomEncoding : TextKeyResolver
{
	private IntRegistry registry;

	private FontEncodingResolver encodingResolver;

	private BaseMap encoding;

	public CustomEncoding(IFontHost fontHost)
	: base(fontHost)
	{
		// Clear builds the key table and character map before EnsureFallback runs.
		Clear();
		EnsureFallback();
	}

	internal BaseMap GetEncoding()
	{
		return encoding;
	}

	internal void SetEncoding(BaseMap value)
	{
		encoding = value;
	}

	public override void Clear()
	{
		base.Clear();
		// Reads the encoding name and the differences from the font; either may be null.
		TextKeyResolver.ReadKeyNames(__neda86bd1680585e851b2645d(), out var encodingName, out var differences);
		// Embedded fonts take their encoding from the base metrics, other fonts from the metrics.
		IDocumentNode3 fontNode = (__neda86bd1680585e851b2645d().IsEmbedded() ? __neda86bd1680585e851b2645d().GetBaseMetrics() : __neda86bd1680585e851b2645d().GetMetrics());
		if (encodingName != null)
		{
			ImageFormat2 format = PdfUtility.ParseImageFormat(encodingName);
			BaseMap handler = HandlerRegistry2.GetOrCreateHandler(format);
			SetKeyTable(handler.efrn());
			Mode = format;
		}
		else if (fontNode != null && fontNode.Encoding() is IResourceProvider2)
		{
			SetKeyTable(BuildEncoding(fontNode));
		}
		else
		{
			// Only the last-resort path turns UseFallback off before using the format-2 handler.
			UseFallback = false;
			SetKeyTable(HandlerRegistry2.GetOrCreateHandler((ImageFormat2)2).efrn());
		}
		// Differences wrap whatever base table was chosen, so their entries take priority over it;
		// UseFlag records that they were applied.
		if (differences != null)
		{
			ResourceMapper mapper = new ResourceMapper(GetKeyTable(), differences);
			SetKeyTable(mapper);
			UseFlag = true;
		}
		uint[] array = new uint[256];
		CharacterMapBase lookup = null;
		// By default the encoding is the key table, with any differences included.
		SetEncoding(GetKeyTable());
		// The name is lower-cased before the comparison, so the match ignores case; only then is
		// StringLookup used and the encoding replaced by the font's own one, without the
		// differences.
		if (__neda86bd1680585e851b2645d().GetBaseMetrics() is ValueNode2 && __neda86bd1680585e851b2645d().GetLayer().GetYuv().GetName()
			.ToLower() == StringDecoder2.GetString(1580665749))
		{
			lookup = new StringLookup();
			if (fontNode != null && fontNode.Encoding() is IResourceProvider2)
			{
				SetEncoding(BuildEncoding(fontNode));
			}
		}
		// The resolver is created once and reused on later Clear calls.
		if (encodingResolver == null)
		{
			encodingResolver = new FontEncodingResolver(this);
		}
		// Each code's glyph name goes through ReadCharLocked, then the optional lookup, then the
		// resolver, and finally the code itself; for example, code 65 with a name none of them
		// know maps to 65. Codes whose name equals the decoded sentinel string stay 0.
		for (int i = 0; i < 256; i++)
		{
			string glyphName = GetKeyTable().__nfec7cf153d2d653f908ac3b3((ushort)i);
			if (glyphName != StringDecoder2.GetString(1580668227))
			{
				char c = CharacterMapper3.ReadCharLocked(glyphName);
				if (c == '\0')
				{
					if (lookup != null)
					{
						c = lookup.ParseCharCode(glyphName);
					}
					if (c == '\0')
					{
						c = encodingResolver.ParseCharCode(glyphName);
					}
					if (c == '\0')
					{
						c = (char)i;
					}
				}
				array[i] = c;
				continue;
			}
			array[i] = 0u;
		}
		if (egrg == null)
		{
			egrg = ObjectWrappers.WrapDoh((ChartHost)(object)CMapFactory.Create((RuleSetBase.Builder2)1));
		}
		// Only empty slots with a nonzero character are filled, so mappings already present in the
		// context are kept.
		for (int j = 0; j < 256; j++)
		{
			if (egrg.bljb().GetContext().__n49c83e2508bee0a3cbc410eb((uint)j) == string.Empty && array[j] != 0)
			{
				egrg.bljb().GetContext().__n472430217e245aacbc8e49db((uint)j, array[j]);
			}
		}
	}

	/// <summary>
	/// Copies every registry entry into a new holder whose format depends on the font's Author
	/// value: one of two decoded names selects 11 or 12, and anything else selects 2. Returns null
	/// if the encoding is not an IResourceProvider2; it also keeps the registry in the field.
	/// </summary>
	private BaseMap BuildEncoding(IDocumentNode3 fontNode)
	{
		IResourceProvider2 provider = fontNode.Encoding() as IResourceProvider2;
		if (provider != null)
		{
			registry = provider.__n36db8bffd5902b495ccabbd5();
			string text = fontNode.Author();
			ImageFormat2 format = (((!(text == StringDecoder2.GetString(1580719029))) ? ((!(text == StringDecoder2.GetString(1580665056))) ? ((ImageFormat2)2) : ((ImageFormat2)12)) : ((ImageFormat2)11)));
			ResourceHolder5 holder = new ResourceHolder5(format);
			foreach (string item in registry.Keys())
			{
				holder.efrl(registry[item], item);
			}
			return holder;
		}
		return null;
	}

	public override GlyphInfo GetSpan(int code, bool raw)
	{
		// Unless raw is set, embedded fonts resolve glyphs from their own metrics, while other
		// fonts use the branch below; any case with no match ends in a SymbolKey for the code.
		if (!raw && __neda86bd1680585e851b2645d().IsEmbedded())
		{
			if (__neda86bd1680585e851b2645d().GetBaseMetrics() is ValueNode2)
			{
				if (__neda86bd1680585e851b2645d().GetLayer().GetYuv().GetName()
					.ToLower() == StringDecoder2.GetString(1580665749))
				{
					StringLookup lookup = new StringLookup();
					string text = GetEncoding().__nfec7cf153d2d653f908ac3b3(code);
					char c = lookup.ParseCharCode(text);
					return __neda86bd1680585e851b2645d().GetMetrics().Encoding().__n6c56795844fed1100412af61(__neda86bd1680585e851b2645d().GetSubstitution().__n4ae9b3e253e9ed41f1810b85(c));
				}
				// If the PostScript name matches the decoded name, the glyph code is the measured
				// character when differences were applied and the raw code otherwise; any other
				// font uses the character itself.
				char c2 = CharacterMapper3.ReadCharLocked(GetEncoding().__nfec7cf153d2d653f908ac3b3(code));
				if (c2 != 0)
				{
					uint glyphCode = ((!(__neda86bd1680585e851b2645d().GetPostScriptName() == StringDecoder2.GetString(1580719029))) ? ((uint)c2) : ((uint)(GetUseFlag() ? CharacterMapper3.MeasureCharacter(c2, HandlerRegistry2.GetOrCreateHandler((ImageFormat2)11)) : code)));
					return __neda86bd1680585e851b2645d().GetMetrics().Encoding().__n6c56795844fed1100412af61(glyphCode);
				}
				// If the glyph name gives no character, GetCharAt supplies one instead.
				c2 = GetCharAt(code, false);
				return __neda86bd1680585e851b2645d().GetMetrics().Encoding().__n6c56795844fed1100412af61(c2);
			}
			if (__neda86bd1680585e851b2645d().GetMetrics() is OpenTypeFont)
			{
				char c3 = GetCharAt(code, false);
				return __neda86bd1680585e851b2645d().GetMetrics().Encoding().__n6c56795844fed1100412af61(c3);
			}
		}
		else
		{
			// For a MetadataProvider3 font whose context has flag bit 4 set, a name from the
			// differences is returned as a label unless it is the sentinel string; without one,
			// the code indexes the font encoding directly.
			if (Context.__nd86d8eada2174952ac675c12() != null && (Context.__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() & (FontFlags)4) != 0 && Context.GetFont() is MetadataProvider3)
			{
				if (UseFlag)
				{
					string text2 = GetEncoding().__nfec7cf153d2d653f908ac3b3(code);
					if (!text2.Equals(StringDecoder2.GetString(1580668227)))
					{
						return new LabelValue2(text2);
					}
				}
				return Context.GetFont().Encoding().__n6c56795844fed1100412af61((ushort)code);
			}
			IDocumentNode3 fontNode = (__neda86bd1680585e851b2645d().IsEmbedded() ? __neda86bd1680585e851b2645d().GetBaseMetrics() : __neda86bd1680585e851b2645d().GetMetrics());
			string text3 = GetEncoding().__nfec7cf153d2d653f908ac3b3(code);
			// These font kinds are addressed by glyph name rather than by glyph code.
			if (fontNode is MetadataProvider3 || fontNode is ScriptSession || __neda86bd1680585e851b2645d().GetFontInfo() is FontRequest)
			{
				return new LabelValue2(text3);
			}
			if (fontNode is OpenTypeFont)
			{
				char c4 = GetCharAt(code, false);
				return fontNode.Encoding().__n6c56795844fed1100412af61(c4);
			}
		}
		return new SymbolKey((uint)code);
	}

	protected override bool IsModeActive()
	{
		return TextKeyResolver.IsModeActiveFor(__neda86bd1680585e851b2645d(), Mode, GetEncoding());
	}

	public override char TransliterateChar(char value)
	{
		// A nonzero base result, or a zero input, is returned as is; only an unmapped nonzero
		// value goes on to a glyph lookup.
		char c = base.TransliterateChar(value);
		if (c != 0 || value == '\0')
		{
			return c;
		}
		GlyphInfo glyph = GetSpan(value);
		if (ValueHelpers2.IsDefaultValue(glyph))
		{
			return '\0';
		}
		if (__neda86bd1680585e851b2645d().GetPostScriptName() == StringDecoder2.GetString(1580719029))
		{
			return value;
		}
		// Maps the glyph back to a code through the font encoding and retries the base mapping
		// with that code.
		return base.TransliterateChar((char)__neda86bd1680585e851b2645d().GetMetrics().Encoding().__n1e13bb3b2899ce8ae74fca3e(glyph));
	}
}
