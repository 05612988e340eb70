/*
 * Collects the distinct glyphs a text run uses, for one font source. The nested loader is called
 * once per character code and records each new code in the owner's Glyphs list and GlyphFlags
 * table. It also tracks the largest code seen, then forwards the key to ProcessGlyph. Two flags
 * track progress: isPending and isComplete.
 */
using System;

sealed class GlyphSet : TextCollector2
{
	private bool isPending;
	private bool isComplete;

	internal GlyphSet(IFontHost host, GlyphResolver resolver, EncodingInfo encoding, int flags) : base(host, encoding, flags)
	{
		this.RenderContext = resolver;
	}

	/// <summary>
	/// Prefers SecondarySource when it is set and falls back to Source otherwise.
	/// </summary>
	public override IFontHost GetContent()
	{
		return this.SecondarySource != null ? this.SecondarySource : this.Source;
	}

	public bool IsPending()
	{
		return this.isPending;
	}

	public bool IsComplete()
	{
		return this.isComplete;
	}

	/// <summary>
	/// Has no effect once MarkComplete has run, and MarkComplete clears isPending, so the two flags
	/// are never true together.
	/// </summary>
	public void MarkPending()
	{
		if (!this.isComplete)
		{
			this.isPending = true;
		}
	}

	public void MarkComplete()
	{
		this.isPending = false;
		this.isComplete = true;
	}

	protected override void CheckPuaGlyph(FontCharacterKey key, TextSegment3 segment, DraneZo.Page page, int index)
	{
	}

	protected sealed class GlyphSetLoader : TextCollector2.GlyphHandler
	{
		protected GlyphSet Owner2;

		public GlyphSetLoader(GlyphSet owner, bool option1, bool option2, bool option3) : base(owner, option1, option2, option3)
		{
			this.Owner2 = owner;
		}

		/// <summary>
		/// Codes below 65535 are deduplicated through the GlyphFlags array, so a repeated code
		/// returns without reaching ProcessGlyph. Larger codes do not fit that table and are
		/// deduplicated by a list search instead, but ProcessGlyph still runs for repeats.
		/// </summary>
		public override void HandleGlyph(uint code, uint data)
		{
			if (this.OwnerFont != null)
			{
				if (code < 65535)
				{
					if (this.Owner2.GlyphFlags[(int)code] == 0)
					{
						this.Owner2.GlyphFlags[(int)code] = 1;
						FontCharacterKey key = this.__nc6ceacb0b64e2409c27cd9e5(code);
						this.Owner2.Glyphs.Add(key);
						if (this.Owner2.MaxCharCode < code)
						{
							this.Owner2.MaxCharCode = (int)code;
						}
						this.ProcessGlyph(key, data);
						return;
					}
				}
				else
				{
					FontCharacterKey key = this.__nc6ceacb0b64e2409c27cd9e5(code);
					if (!this.Owner2.Glyphs.Contains(key))
					{
						this.Owner2.Glyphs.Add(key);
					}
					this.ProcessGlyph(key, data);
				}
				return;
			}
			// Without an owner font, the key gets glyph id 0 and an empty code point list, and its
			// unicode value comes from the source owner's mapping or is '\0' when there is no
			// owner.
			if (this.Owner2.GlyphFlags[(int)code] == 0)
			{
				this.Owner2.GlyphFlags[(int)code] = 1;

				BoundElement element = this.Owner2.Source as BoundElement;
				char unicode = element.GetOwner() != null ? (char)element.GetOwner().ehdc().__nfd8fa040ec87ea0a3f7448e0(code) : '\0';
				FontCharacterKey key = new FontCharacterKey(code, 0, unicode, new System.Collections.Generic.List<int>(), this.Owner2.Source);
				this.Owner2.Glyphs.Add(key);
				if (this.Owner2.MaxCharCode < code)
				{
					this.Owner2.MaxCharCode = (int)code;
				}
				this.ProcessGlyph(key, data);
			}
		}

		/// <summary>
		/// Builds a key from the font's code-to-glyph mapping, keeping every mapped code point in
		/// the list.
		/// </summary>
		protected override FontCharacterKey __nc6ceacb0b64e2409c27cd9e5(uint code)
		{
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			uint glyphId = (uint)this.OwnerFont.gxss().__n63ba284a6c4829b06e2b86bc().__n42a9911e51bfa4b15819a822(code);
			char unicode;
			if (this.OwnerFont.GetOwner() != null)
			{
				list = this.OwnerFont.GetOwner().ehdc().__n51d99cc93ba8c44149c15586(code);
				// A single character is set only when exactly one code point is mapped; for
				// example [0x66, 0x69] keeps both entries in the list but gives unicode '\0'.
				unicode = (char)(list.Count == 1 ? (ushort)list[0] : 0);
			}
			else
			{
				unicode = '\0';
				list = new System.Collections.Generic.List<int>();
			}
			return new FontCharacterKey(code, glyphId, unicode, list, this.Owner2.Source);
		}
	}
}
