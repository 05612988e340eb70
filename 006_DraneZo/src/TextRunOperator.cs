/*
 * Draws a run of text glyph by glyph against the font dictionary of the canvas's current state.
 * The first call of an instance with no text reads the string operand from the context. It builds
 * the text matrix from the font's four matrix values and the current point. It then either
 * measures and draws the whole string at once, or creates a second TextRunOperator carrying the
 * string and hands it to the context. That second instance draws one character per call through
 * DrawGlyph, which branches on the font's integer type. For type 0 fonts it walks several
 * descendant-font selection schemes whose state is kept as extra keys on the font dictionary
 * itself. The inherited etop (current glyph entry) and fontOptions (TransformRecord) are shared
 * across calls: a glyph's metrics set in one call decide the pen advance made at the start of the
 * next.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

[Serializable]
internal class TextRunOperator : FontGlyphConverter
{
	/// <summary>
	/// Null on an instance that starts a run, and set on the instance that steps through
	/// characters; ThrowUnsupported branches on this.
	/// </summary>
	protected string text;

	/// <summary>
	/// Position in text of the character drawn last; the text constructor sets it to -1 so the
	/// first call has no previous glyph to advance past.
	/// </summary>
	protected int index;

	/// <summary>
	/// Elements 0 and 3 of the text matrix at the start of the run (with verticalScale below); the
	/// finishing step multiplies the old pen position by them before taking the difference to the
	/// new one.
	/// </summary>
	protected double horizontalScale;

	protected double verticalScale;

	/// <summary>
	/// Font type captured at the start of the run; -1 when never set. Only mode 0 can end the run
	/// through DrawChildren.
	/// </summary>
	protected int mode = -1;

	/// <summary>
	/// Leaves text null, so an instance built this way takes the starting branch of
	/// ThrowUnsupported.
	/// </summary>
	public TextRunOperator ()
	{
	}

	/// <summary>
	/// record is non-null only when the starting call saw font type 0, and it becomes the
	/// fontOptions that child items are collected into.
	/// </summary>
	public TextRunOperator (string text, double horizontalScale, double verticalScale, int mode, TransformRecord record)
	{
		this.text = text;
		index = -1;
		this.horizontalScale = horizontalScale;
		this.verticalScale = verticalScale;
		this.mode = mode;
		fontOptions = record;
	}

	public TextRunOperator (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string Kind ()
	{
		return ResourceStrings.GetText (-924777970);
	}

	/// <summary>
	/// Returns true when the operator is finished and false when more work remains. An instance
	/// without text either finishes at once (errors, or the whole-string path) or hands on a
	/// per-character instance and returns false. An instance with text draws one character per call
	/// and returns true only on the call after the last character.
	/// </summary>
	public override bool ThrowUnsupported (RenderContext context)
	{
		Canvas canvas = context.__nf1e6bd0ebb9c92c642024740 ();

		// Starting branch: both early exits below pass an error object (fts, iwz) to
		// PdfObject.gtvs and return true without drawing anything.
		if (text == null)
		{
			if (!context.__n2ea317f4ca376cc87054c635 (typeof (esv)))
			{
				PdfObject.gtvs (context, new fts ());
				return true;
			}

			PointF? position = canvas.__nb2a176f335fa190958bb0447 ();

			if (!position.HasValue)
			{
				PdfObject.gtvs (context, new iwz ());
				return true;
			}

			float x = (float) position.Value.X;
			float y = (float) position.Value.Y;

			string content = context.__na192b4799e6c4e7f125fd26a ().__na932e953bd7dee836a00410c ();

			float [] values = canvas.__ndecc329b8463f2a22add9353 ().__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924708667)).__neac8d32bdddba229d3ea4c38 ();
			// The translation comes from the current point, not the font array. For example values
			// {12,0,0,12} at point (100,700) give scaleX = scaleY = 12. Only elements 0 and 3 are
			// read, so any rotation or skew terms are ignored for the final position arithmetic.
			Matrix mx = new Matrix (values [0], values [1], values [2], values [3], x, y);
			float scaleX = mx.Elements [0];
			float scaleY = mx.Elements [3];

			int fontType = canvas.__ndecc329b8463f2a22add9353 ().__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924607320));

			// The font name is read before ConvertFontNode and passed to gpjb afterwards, so it
			// survives the conversion.
			if (fontType == 42 && canvas.__ndecc329b8463f2a22add9353 ().__nbb22b0a3cfeb227d127ae037 ())
			{
				string fontName = canvas.__ndecc329b8463f2a22add9353 ().__n5ad4f0af1328a83de1d1b797 (ResourceStrings.GetText (-924708743));
				FontGlyphConverter.ConvertFontNode ((jdv) canvas.__ndecc329b8463f2a22add9353 (), context);
				canvas.__ndecc329b8463f2a22add9353 ().__n510a6bd6107ec8971d6d8ab8 (false);
				canvas.__ndecc329b8463f2a22add9353 ().gpjb (fontName);
			}

			// Types 0, 2 and 3 always get a per-character operator. Any other type gets one only
			// when the font lacks the key whose value MeasureText reads as a dkh.
			bool needsResume;
			switch (fontType)
			{
				case 0:
				case 2:
				case 3:
					needsResume = true;
					break;
				default:
					needsResume = canvas.__ndecc329b8463f2a22add9353 ().__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924349891)) == null;
					break;
			}

			if (needsResume)
			{
				TransformRecord record = null;

				// Only type 0 gets a TransformRecord, which becomes fontOptions of the new
				// operator and later feeds DrawChildren.
				if (fontType == 0)
				{
					record = new TransformRecord (x, y, mx);
				}

				context.__n6d59527be0d171d5385f00c5 ().__nc2d348b6e2f55fa0f3cc4c4e ();
				((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new TextRunOperator (content, scaleX, scaleY, fontType, record));
			}

			context.__n08bb6c90638ed4acb1583969 ();

			canvas.__n6ce26f4360dcb463fe8b4e56 (mx);

			// Whole-string path for types 1 and 42 that carry dkh metrics. MeasureText supplies
			// the text to draw and its size, and the area height comes from the font metrics
			// rather than the summed glyph heights. The canvas is advanced by the measured size
			// before the pen delta is reported.
			if ((fontType == 1 || fontType == 42) && canvas.__ndecc329b8463f2a22add9353 ().__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924349891)) != null)
			{
				trg metrics = ((dkh) canvas.__ndecc329b8463f2a22add9353 ().__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924349891))).__ndecc329b8463f2a22add9353 ();

				object [] measured = MeasureText (canvas.__ndecc329b8463f2a22add9353 (), content, context.__n3865672d330ad85cfd61c666 ());
				content = (string) measured [0];

				RectangleF bounds = (RectangleF) measured [1];
				RectangleF area = new RectangleF (x, y, bounds.Width, metrics.fgvz ());
				canvas.daiz (area, context);
				canvas.__n7e1d0e0f5488ce97dfcb4503 ((gga) null, content, 0f, 0f, context);
				canvas.__n75f1ee71e093cca1857eab69 (bounds.Width, bounds.Height);

				// Same old-versus-new position arithmetic as the per-character finishing step
				// below, using the matrix scales taken here.
				PointF oldPosition = canvas.__nb2a176f335fa190958bb0447 ().Value;
				context.__neb58ea07f9465dd6d9c0cd4d ();
				PointF newPosition = context.__nf1e6bd0ebb9c92c642024740 ().__nb2a176f335fa190958bb0447 ().Value;
				context.__nf1e6bd0ebb9c92c642024740 ().__n77c5319e3c663b6fb841a363 ().fhqn (newPosition.X - oldPosition.X * scaleX, newPosition.Y - oldPosition.Y * scaleY);
				return true;
			}

			// Also reached after a per-character operator was handed on, so this instance reports
			// false in that case as well.
			return false;
		}

		// Advance past the glyph drawn on the previous call, using the metrics left in etop. This
		// is skipped on the first call (index -1) and when both advances are zero.
		if (index >= 0 && etop != null && (etop.blst > 0f || etop.blsu > 0f))
		{
			double xOffset = 0d;
			// When the entry's bltb value contains either resource string, half the width is
			// added. For example blst 600 moves the pen 900 horizontally.
			if (etop.bltb ().Contains (ResourceStrings.GetText (-924710288)) || etop.bltb ().Contains (ResourceStrings.GetText (-924710423)))
			{
				xOffset = etop.blst / 2f;
			}

			canvas.__n75f1ee71e093cca1857eab69 (etop.blst + xOffset, etop.blsu);
		}

		// For text "ab": call 1 has index -1 → 0 and draws 'a'; call 2 advances past 'a', index 1,
		// draws 'b'; call 3 advances past 'b', reaches index 2 = Length and finishes with true.
		index++;
		if (index >= text.Length)
		{
			// A type 0 run with collected child items draws them through DrawChildren and then
			// drops fontOptions. Every other run only reports the pen delta.
			if (mode == 0 && fontOptions.bols () != null)
			{
				fontOptions.bolq ();
				DrawChildren (context, mode);
				fontOptions = null;
			}
			else
			{
				// The old position is scaled before subtraction. For example old (10,5), scales 2
				// and 2, and new (30,12) give fhqn(10, 2).
				PointF oldPosition = canvas.__nb2a176f335fa190958bb0447 ().Value;
				context.__neb58ea07f9465dd6d9c0cd4d ();
				PointF newPosition = context.__nf1e6bd0ebb9c92c642024740 ().__nb2a176f335fa190958bb0447 ().Value;
				context.__nf1e6bd0ebb9c92c642024740 ().__n77c5319e3c663b6fb841a363 ().fhqn ((float) (newPosition.X - oldPosition.X * horizontalScale), (float) (newPosition.Y - oldPosition.Y * verticalScale));
			}

			return true;
		}

		// The character code is the UTF-16 code unit value, so each char is handled as one code
		// even inside a multi-byte sequence; type 0 CMap fonts rebuild sequences across calls.
		int code = text [index];

		DrawGlyph (context, code);
		return false;
	}

	/// <summary>
	/// Finds or creates the cache entry for a glyph name in a sub-dictionary stored on the font,
	/// creating that sub-dictionary with flag when missing. Repeated calls for the same name return
	/// the same entry object, so metrics copied into it persist for later characters.
	/// </summary>
	protected internal virtual GlyphEntry GetOrCreateNameEntry (ObjectDictionary font, PdfName name, bool flag)
	{
		ObjectDictionary cache = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924350981));
		if (cache == null)
		{
			cache = new ObjectDictionary (flag);
			font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924350981), (PdfObject) cache);
		}

		GlyphEntry entry = (GlyphEntry) cache.__n94a8c097c199117cde661a1c ((PdfObject) name);
		if (entry == null)
		{
			entry = new GlyphEntry (name.__na932e953bd7dee836a00410c (), '\0');
			cache.__nebe8db1056fcf36cacfaa418 ((PdfObject) name, (PdfObject) entry);
		}

		// The entry is also stored under a separate key on the font as its current entry,
		// overwritten on every lookup.
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346645), (PdfObject) entry);
		return entry;
	}

	/// <summary>
	/// Same cache as the name variant, but looked up by the integer code and stored under an xtk of
	/// that code. A new entry is an fve carrying the name text, the code and the font's name value.
	/// </summary>
	protected internal virtual GlyphEntry GetOrCreateCodeEntry (ObjectDictionary font, PdfName name, int code, bool flag)
	{
		ObjectDictionary cache = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924350981));
		if (cache == null)
		{
			cache = new ObjectDictionary (flag);
			font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924350981), (PdfObject) cache);
		}

		GlyphEntry entry = (GlyphEntry) cache.__n94a8c097c199117cde661a1c (code);
		if (entry == null)
		{
			entry = new fve (name.__na932e953bd7dee836a00410c (), code, font.__n5ad4f0af1328a83de1d1b797 (ResourceStrings.GetText (-924708743)));
			cache.__nebe8db1056fcf36cacfaa418 ((PdfObject) new xtk (code), (PdfObject) entry);
		}

		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346645), (PdfObject) entry);
		return entry;
	}

	/// <summary>
	/// Same code-keyed cache, but never creates an entry: a missing code throws
	/// InvalidOperationException whose message includes the code and the font name. Unlike the
	/// other two lookups, it also does not record the entry as current.
	/// </summary>
	protected internal virtual GlyphEntry GetExistingCodeEntry (ObjectDictionary font, int code, bool flag)
	{
		ObjectDictionary cache = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924350981));
		if (cache == null)
		{
			cache = new ObjectDictionary (flag);
			font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924350981), (PdfObject) cache);
		}

		GlyphEntry entry = (GlyphEntry) cache.__n94a8c097c199117cde661a1c (code);
		if (entry == null)
		{
			string fontName = font.__n5ad4f0af1328a83de1d1b797 (ResourceStrings.GetText (-924708743));
			throw new InvalidOperationException (string.Format (ResourceStrings.GetText (-924329666), code, fontName));
		}

		return entry;
	}

	/// <summary>
	/// Expects the cache sub-dictionary to exist already; every caller obtains etop through one of
	/// the lookups above for the same font first, and those create it. The entry is stored under
	/// its own bltb key.
	/// </summary>
	protected internal virtual void RegisterEntry (ObjectDictionary font, GlyphEntry entry)
	{
		ObjectDictionary cache = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924350981));
		cache.__nebe8db1056fcf36cacfaa418 (entry.bltb (), (PdfObject) entry);
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346645), (PdfObject) entry);
	}

	/// <summary>
	/// Convenience overloads: no explicit name, and canvas and font taken from the context's
	/// current canvas.
	/// </summary>
	protected internal virtual void DrawGlyph (RenderContext context, int code)
	{
		DrawGlyph (context, code, (PdfName) null);
	}

	protected internal virtual void DrawGlyph (RenderContext context, int code, PdfName name)
	{
		Canvas canvas = context.__nf1e6bd0ebb9c92c642024740 ();
		ObjectDictionary font = canvas.__ndecc329b8463f2a22add9353 ();
		DrawGlyph (context, canvas, font, code, name);
	}

	/// <summary>
	/// Central per-code dispatch. It sets etop to the cache entry for the code first, then draws
	/// according to the font type. Type 0 recurses into a descendant font with a possibly changed
	/// code, so one character can pass through here more than once.
	/// </summary>
	protected internal virtual void DrawGlyph (RenderContext context, Canvas canvas, ObjectDictionary font, int code, PdfName name)
	{
		int fontType = font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924607320));
		IntArrayObject encodingArray = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924708729));

		// A name passed in wins. Otherwise type 0 uses a fixed name, type 32 keeps null, and every
		// other type looks the code up in the encoding array.
		if (name == null)
		{
			if (fontType == 0)
			{
				name = new PdfName (ResourceStrings.GetText (-924805114));
			}
			else if (fontType != 32)
			{
				name = encodingArray.__nc53b558f3d42f8778fc3c9dc (code);
			}
		}

		// Type 32 requires an entry registered earlier and throws otherwise; type 3 creates
		// code-keyed entries; all other types use name-keyed entries.
		if (fontType == 32)
		{
			etop = GetExistingCodeEntry (font, code, context.__n3865672d330ad85cfd61c666 ());
		}
		else if (fontType == 3)
		{
			etop = GetOrCreateCodeEntry (font, name, code, context.__n3865672d330ad85cfd61c666 ());
		}
		else
		{
			etop = GetOrCreateNameEntry (font, name, context.__n3865672d330ad85cfd61c666 ());
		}

		ObjectDictionary glyphs;

		switch (fontType)
		{
			// Composite font. encodingArray here maps a position to an index into fontArray, and
			// the chosen descendant is recorded on the font. A boolean flag, an integer offset, a
			// marker code and a back-reference on the descendant are also kept as keys on the font
			// between calls. LoadDescendantFont resets the flag to false and the offset to 0.
			case 0:
				IntArrayObject fontArray = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924346590));
				ObjectDictionary descendant = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924346698));
				int subtype = font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346605));
				switch (subtype)
				{
					// Codes alternate between selector and glyph. With no descendant yet, code 1
					// loads the font at position 1. The next code, say 65, is drawn in it and sets
					// the flag. The code after that loads a descendant again.
					case 2:
						if (descendant == null || font.__n6ce544e5df63a6e7aeb3d380 (ResourceStrings.GetText (-924346663)))
						{
							descendant = LoadDescendantFont (code, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						}
						else
						{
							ApplyFontMatrix (descendant, canvas);
							DrawGlyph (context, canvas, descendant, code, null);
							font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346663), true);
						}
						break;
					// Escape scheme with position 0 as the default. With marker code E, the
					// sequence 65, E, 2, 66 draws 65 in font 0, sets the flag on E, loads position
					// 2 on the next code, then draws 66 in that font.
					case 3:
						if (descendant == null)
						{
							descendant = LoadDescendantFont (0, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						}
						if (font.__n6ce544e5df63a6e7aeb3d380 (ResourceStrings.GetText (-924346663)))
						{
							descendant = LoadDescendantFont (code, font, encodingArray, fontArray);
							ApplyFontMatrix (descendant, canvas);
						}
						else if (code == font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346573)))
						{
							font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346663), true);
						}
						else
						{
							DrawGlyph (context, canvas, descendant, code, null);
						}
						break;
					// Bit 7 picks position 0 or 1 and the low seven bits are drawn. For example
					// code 200 (128 + 72) loads position 1 and draws 72.
					case 4:
						descendant = LoadDescendantFont (code >> 7 & 1, font, encodingArray, fontArray);
						descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						DrawGlyph (context, canvas, descendant, code & 127, null);
						break;
					// Two-step scheme. While no descendant is recorded or the flag is clear, the
					// code doubled goes into the offset and the flag is set. Otherwise offset plus
					// bit 7 gives the position. For example 3 then 130 gives offset 6, position 7,
					// and draws 2.
					case 5:
						if (descendant == null || !font.__n6ce544e5df63a6e7aeb3d380 (ResourceStrings.GetText (-924346663)))
						{
							font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346625), code << 1);
							font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346663), true);
						}
						else
						{
							int shift = font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346625));
							shift += code >> 7 & 1;
							descendant = LoadDescendantFont (shift, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
							DrawGlyph (context, canvas, descendant, code & 127, null);
						}
						break;
					// While no descendant is recorded, a noq mapper built from the font's esv
					// value and fontArray is created once and cached on the font. It turns each
					// code into a new code and a position. Once a descendant is recorded, later
					// codes go straight to it without mapping.
					case 6:
						if (font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924346698)) == null)
						{
							PdfObject mapper = font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924329616));
							if (mapper == null)
							{
								esv program = (esv) font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924329598));
								noq created = new noq (program, fontArray.__n3adc1e7d95fba816c5d8ef7c ());
								font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924329616), (PdfObject) created);
								mapper = created;
							}
							object [] mapped = ((noq) mapper).dytd (code);
							int fontIndex = (int) mapped [1];
							code = (int) mapped [0];
							descendant = LoadDescendantFont (fontIndex, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						}
						else
						{
							descendant = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924346698));
						}
						DrawGlyph (context, canvas, descendant, code, null);
						break;
					// Escape scheme with an extended range. For marker E, the sequence E, 5 loads
					// position 5. The sequence E, E, 5 sets the offset to 256 on the second E and
					// loads position 261.
					case 7:
						if (descendant == null)
						{
							descendant = LoadDescendantFont (0, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						}
						if (font.__n6ce544e5df63a6e7aeb3d380 (ResourceStrings.GetText (-924346663)))
						{
							if (code == font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346573)))
							{
								font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346625), 256);
							}
							else
							{
								code += font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346625));
								descendant = LoadDescendantFont (code, font, encodingArray, fontArray);
								descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
							}
						}
						else
						{
							if (code == font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346573)))
							{
								font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346663), true);
							}
							else
							{
								DrawGlyph (context, canvas, descendant, code, null);
							}
						}
						break;
					// Two switch codes default to 15 and 14 when the font has none. The first
					// loads position 0, the second loads position 1, and any other code is drawn
					// in the recorded descendant.
					case 8:
						if (descendant == null)
						{
							descendant = LoadDescendantFont (0, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
							if (font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924346508)) == null)
							{
								font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346508), 15);
							}
							if (font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924346494)) == null)
							{
								font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346494), 14);
							}
						}
						if (code == font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346508)))
						{
							descendant = LoadDescendantFont (0, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						}
						else if (code == font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346494)))
						{
							descendant = LoadDescendantFont (1, font, encodingArray, fontArray);
							descendant.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346623), (PdfObject) font);
						}
						else
						{
							DrawGlyph (context, canvas, descendant, code, null);
						}
						break;
					// CMap scheme. Bytes not yet matched are kept on the font as a prefix array
					// with the newest byte first, and the selected value records the current
					// descendant position.
					case 9:
						kmt cmap = (kmt) font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924346479)).__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924346452));
						PdfObject prefix = font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924346438));
						PdfObject selected = font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924346418));
						int mappedCode = code;
						int length = 1;
						// The prefix and the current code are combined with BitConverter in the
						// machine's byte order. On a little-endian system prefix 0x81 and code
						// 0x40 give 0x4081. A lone zero prefix leaves the code unchanged but asks
						// for a two-byte match.
						if (prefix != null)
						{
							IntArrayObject bytes = (IntArrayObject) prefix;
							int first = bytes.__nf75dc227bf947750e9d1e9e6 (0);
							if (bytes.fjtw == 1 && first == 0)
							{
								mappedCode = code;
								length = 2;
							}
							else if (bytes.fjtw == 1)
							{
								mappedCode = BitConverter.ToUInt16 (new byte [] { (byte) bytes.__nf75dc227bf947750e9d1e9e6 (0), (byte) code }, 0);
								length = 2;
							}
							else if (bytes.fjtw == 2)
							{
								mappedCode = (int) BitConverter.ToUInt32 (new byte [] { 0, (byte) bytes.__nf75dc227bf947750e9d1e9e6 (0), (byte) bytes.__nf75dc227bf947750e9d1e9e6 (1), (byte) code }, 0);
								length = 4;
							}
							else
							{
								mappedCode = (int) BitConverter.ToUInt32 (new byte [] { (byte) bytes.__nf75dc227bf947750e9d1e9e6 (0), (byte) bytes.__nf75dc227bf947750e9d1e9e6 (1), (byte) bytes.__nf75dc227bf947750e9d1e9e6 (2), (byte) code }, 0);
								length = 4;
							}

							// codes puts the current code in front of the stored bytes; it becomes
							// the next prefix when the match is incomplete.
							kmt.kmu match = cmap.ddpk (mappedCode, length);
							int [] previous = bytes.__neabbc49b42fb384b386fe7d6 ();
							int [] codes = new int [previous.Length + 1];
							Array.Copy (previous, 0, codes, 1, previous.Length);
							codes [0] = code;

							// No match: give up and draw the fallback glyph once the byte count
							// would reach cmap.ddpa. Otherwise keep collecting bytes.
							if (match == kmt.kmu.NotFound)
							{
								if (bytes.fjtw + 1 >= cmap.ddpa)
								{
									DrawNotdef (context, canvas, selected, font, descendant, encodingArray, fontArray);
								}
								else
								{
									StorePrefix (codes, context, font);
								}
							}
							else if (match == kmt.kmu.Partial)
							{
								StorePrefix (codes, context, font);
							}
							else
							{
								ResolveMappedCode (context, canvas, cmap, mappedCode, length, codes, selected, font, descendant, encodingArray, fontArray);
							}
						}
						else
						{
							// First byte of a sequence, looked up as a one-byte code.
							int [] codes = new int [] { code };
							kmt.kmu match = cmap.ddpk (mappedCode, 1);
							if (match == kmt.kmu.NotFound)
							{
								if (cmap.ddpa == 1)
								{
									DrawNotdef (context, canvas, selected, font, descendant, encodingArray, fontArray);
								}
								else
								{
									StorePrefix (codes, context, font);
								}
							}
							else if (match == kmt.kmu.Partial)
							{
								// A partial match on the last character of the run cannot be
								// completed by later bytes. The code is therefore retried at once
								// with a zero prefix, which takes the two-byte branch above with
								// mappedCode equal to code.
								if (index == text.Length - 1)
								{
									codes = new int [1];
									StorePrefix (codes, context, font);
									DrawGlyph (context, canvas, font, code, null);
								}
								else
								{
									StorePrefix (codes, context, font);
								}
							}
							else
							{
								ResolveMappedCode (context, canvas, cmap, mappedCode, length, codes, selected, font, descendant, encodingArray, fontArray);
							}
						}
						break;
					// Unknown subtype: writes a message containing the subtype to standard error
					// and draws nothing.
					default:
						Console.Error.WriteLine (ResourceStrings.GetText (-924346401) + font.__nf75dc227bf947750e9d1e9e6 (ResourceStrings.GetText (-924346605)).ToString () + ResourceStrings.GetText (-924325880));
						break;
				}
				break;
			// Glyph resources looked up by name. The resource may already be a built GlyphEntry,
			// an IntArrayObject, or an esv that is built into an entry here.
			case 1:
			case 42:
				glyphs = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924708622));
				PdfObject resource = glyphs.__n94a8c097c199117cde661a1c ((PdfObject) name);
				// With fontOptions present, an ftp entry goes to fontOptions.bolp; otherwise the
				// entry is applied and drawn directly.
				if (resource is GlyphEntry)
				{
					if (fontOptions != null && resource is ftp)
					{
						fontOptions.bolp ((ftp) resource);
					}
					else
					{
						ApplyGlyphEntry (context, canvas, (GlyphEntry) resource, font);
					}

					ClearPlaceholderChildren (font);
				}
				else if (resource is IntArrayObject)
				{
					// The context receives a value from its own source, the font and the name, in
					// that order, and the other context object then receives a sac for the font
					// followed by the array itself.
					context.__nf96a026960796e58fd7397d7 ((PdfObject) context.__n640b8fe1aea2306535b58269 ().__n6f6d0493f09742218f1a07c2 ());
					context.__nf96a026960796e58fd7397d7 ((PdfObject) font);
					context.__nf96a026960796e58fd7397d7 ((PdfObject) name);
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new sac (font));
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (resource);
				}
				else if (resource is esv)
				{
					// The built entry replaces the esv under the same name, so later draws of that
					// name take the GlyphEntry branch. An IOException is only reported to standard
					// error and the character is skipped.
					blg builder = new blg (context.__n640b8fe1aea2306535b58269 ().__n6f6d0493f09742218f1a07c2 (), context.__n3865672d330ad85cfd61c666 (), font, context);
					try
					{
						GlyphEntry entry = builder.aqba ((esv) resource, name.__na932e953bd7dee836a00410c ());
						glyphs.__nebe8db1056fcf36cacfaa418 ((PdfObject) name, (PdfObject) entry);
						ApplyGlyphEntry (context, canvas, entry, font);
					}
					catch (IOException)
					{
						Console.Error.WriteLine (ResourceStrings.GetText (-924325864) + (name == null ? null : name.ToString ()) + ResourceStrings.GetText (-924344041));
					}
					ClearPlaceholderChildren (font);
				}
				else
				{
					// Any other resource type, including a missing one, is reported to standard
					// error and nothing is drawn.
					Console.Error.WriteLine (ResourceStrings.GetText (-924325839) + (resource == null ? null : resource.ToString ()));
				}
				break;
			// Glyph procedures cached by code as fve objects.
			case 3:
				glyphs = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924708622));
				fve procedure = (fve) glyphs.__n94a8c097c199117cde661a1c (code);
				// A cached procedure is reused only when cche() is true or it holds a non-null
				// value; otherwise the procedure is built again below. Reuse wraps the canvas call
				// between the same two context calls used around the text matrix.
				if (procedure != null && (procedure.cche () || procedure.__n508052bac91b57478fd7ed09 () != null))
				{
					etop = procedure;
					context.__n08bb6c90638ed4acb1583969 ();
					if (procedure.cche ())
					{
						context.__nf1e6bd0ebb9c92c642024740 ().__n11d27f16ad75ffdbfe2a7e29 ((object) procedure.__n5b146e5b2f98bac1d14e144d (), procedure.dhcx (), procedure.dhct (), procedure.dhcv ());
					}
					else if (procedure.__n508052bac91b57478fd7ed09 () != null)
					{
						context.__nf1e6bd0ebb9c92c642024740 ().__n6978f3a1790453fc3d4b0f49 (procedure.__n508052bac91b57478fd7ed09 ());
					}
					context.__neb58ea07f9465dd6d9c0cd4d ();
					ClearPlaceholderChildren (font);
				}
				else
				{
					// Operands come from one font key and are passed with the name. If that key is
					// missing, they come from a second key and are passed with the code instead.
					IntArrayObject operands = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924325819));
					if (operands != null)
					{
						context.__nf96a026960796e58fd7397d7 ((PdfObject) font);
						context.__nf96a026960796e58fd7397d7 ((PdfObject) name);
					}
					else
					{
						operands = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924325802));
						context.__nf96a026960796e58fd7397d7 ((PdfObject) font);
						context.__nf96a026960796e58fd7397d7 (code);
					}
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new sac (font));
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new uvs ());
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (operands);
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new hys ());
					// etop is the fve created by GetOrCreateCodeEntry for this code, so the same
					// object is handed to daix and cached by code in the glyph dictionary.
					procedure = (fve) etop;
					context.__nf1e6bd0ebb9c92c642024740 ().daix (procedure);
					glyphs.__nebe8db1056fcf36cacfaa418 ((PdfObject) new xtk (code), (PdfObject) procedure);
				}
				break;
			// Image-style glyphs cached by code. A cached ler is drawn directly only when dhct()
			// is non-null.
			case 32:
				glyphs = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924708622));
				ler image = (ler) glyphs.__n94a8c097c199117cde661a1c (code);
				if (image != null && (object) image.dhct () != null)
				{
					context.__nf1e6bd0ebb9c92c642024740 ().__n11d27f16ad75ffdbfe2a7e29 ((object) image.dhcp (), image.dhcx (), image.dhct (), image.dhcv ());
				}
				else
				{
					// The entry registered for this code must be a ler, otherwise the cast throws.
					image = (ler) etop;
					IntArrayObject imageContent = image.dhcr ();
					((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (imageContent);
					glyphs.__nebe8db1056fcf36cacfaa418 ((PdfObject) new xtk (code), (PdfObject) image);
				}
				break;
			// Unsupported font type: the error object oal is passed to PdfObject.gtvs after the
			// call on the other context object.
			default:
				context.__n6d59527be0d171d5385f00c5 ().__nc2d348b6e2f55fa0f3cc4c4e ();
				PdfObject.gtvs (context, new oal ());
				break;
		}
	}

	/// <summary>
	/// Replaces any stored prefix with codes, newest byte first.
	/// </summary>
	private void StorePrefix (int [] codes, RenderContext context, ObjectDictionary font)
	{
		IntArrayObject prefix = new IntArrayObject (codes, context.__n3865672d330ad85cfd61c666 ());
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346438), (PdfObject) prefix);
	}

	/// <summary>
	/// Draws the fallback glyph from descendant position 0 with code -1 and the fixed name, then
	/// removes the pending prefix. It switches descendant only when position 0 is not already
	/// selected.
	/// </summary>
	private void DrawNotdef (RenderContext context, Canvas canvas, PdfObject selected, ObjectDictionary font, ObjectDictionary descendant, IntArrayObject encodingArray, IntArrayObject fontArray)
	{
		if (selected == null || ((xtk) selected).__na932e953bd7dee836a00410c () != 0)
		{
			descendant = SelectDescendantFont (font, 0, encodingArray, fontArray, canvas);
		}
		else if (fontOptions != null && fontOptions.bolo () == null)
		{
			RegisterFontMatrix (descendant);
		}

		DrawGlyph (context, canvas, descendant, -1, new PdfName (ResourceStrings.GetText (-924805114)));
		font.__nac7f0d81c27610cc286ee34e ((PdfObject) new PdfName (ResourceStrings.GetText (-924346438)));
	}

	/// <summary>
	/// Maps a complete byte sequence to a descendant position and a glyph; position -1 means no
	/// mapping. When a two-byte sequence has no mapping, each byte is resolved on its own, the
	/// earlier byte (codes[1]) first. Those calls pass one-element arrays, so an unmapped single
	/// byte only becomes a stored prefix and the recursion stops.
	/// </summary>
	private void ResolveMappedCode (RenderContext context, Canvas canvas, kmt cmap, int mappedCode, int length, int [] codes, PdfObject selected, ObjectDictionary font, ObjectDictionary descendant, IntArrayObject encodingArray, IntArrayObject fontArray)
	{
		object [] mapping = cmap.ddpj (mappedCode, length);
		int fontIndex = (int) mapping [0];

		if (fontIndex == -1)
		{
			if (codes.Length == 2)
			{
				kmt.kmu match = cmap.ddpk (codes [1], 1);
				if (match != kmt.kmu.Found)
				{
					DrawNotdef (context, canvas, selected, font, descendant, encodingArray, fontArray);
				}
				else
				{
					ResolveMappedCode (context, canvas, cmap, codes [1], 1, new int [] { codes [1] }, selected, font, descendant, encodingArray, fontArray);
				}

				match = cmap.ddpk (codes [0], 1);
				if (match != kmt.kmu.Found)
				{
					DrawNotdef (context, canvas, selected, font, descendant, encodingArray, fontArray);
				}
				else
				{
					ResolveMappedCode (context, canvas, cmap, codes [0], 1, new int [] { codes [0] }, selected, font, descendant, encodingArray, fontArray);
				}
			}
			else
			{
				StorePrefix (codes, context, font);
			}
		}
		else
		{
			// The descendant is loaded and its matrix applied only when the position differs from
			// the recorded one. Otherwise only its matrix is registered, and only when fontOptions
			// has none yet.
			if (selected == null || ((xtk) selected).__na932e953bd7dee836a00410c () != fontIndex)
			{
				descendant = SelectDescendantFont (font, fontIndex, encodingArray, fontArray, canvas);
			}
			else if (fontOptions != null && fontOptions.bolo () == null)
			{
				RegisterFontMatrix (descendant);
			}

			PdfName glyphName = null;
			int glyphCode = -1;
			// The mapping yields either a glyph name (string) or a glyph code; the other stays
			// null or -1 for the recursive draw.
			if (mapping [1] is string)
			{
				glyphName = new PdfName ((string) mapping [1]);
			}
			else
			{
				glyphCode = (int) mapping [1];
			}

			DrawGlyph (context, canvas, descendant, glyphCode, glyphName);
			font.__nac7f0d81c27610cc286ee34e ((PdfObject) new PdfName (ResourceStrings.GetText (-924346438)));
		}
	}

	/// <summary>
	/// Loads the descendant at position, applies its matrix to the canvas and records position as
	/// the selected value read by the CMap branches.
	/// </summary>
	private ObjectDictionary SelectDescendantFont (ObjectDictionary font, int position, IntArrayObject encodingArray, IntArrayObject fontArray, Canvas canvas)
	{
		ObjectDictionary descendant = LoadDescendantFont (position, font, encodingArray, fontArray);
		ApplyFontMatrix (descendant, canvas);
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346418), (PdfObject) new xtk (position));
		return descendant;
	}

	/// <summary>
	/// Applies the font's four matrix values without translation, but only for fonts lacking the
	/// dkh key. RegisterFontMatrix handles the complementary case, so each font's matrix goes
	/// either to the canvas or to fontOptions.
	/// </summary>
	private void ApplyFontMatrix (ObjectDictionary font, Canvas canvas)
	{
		if (font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924349891)) == null)
		{
			float [] values = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924708667)).__neac8d32bdddba229d3ea4c38 ();
			Matrix matrix = new Matrix (values [0], values [1], values [2], values [3], 0f, 0f);
			canvas.__n6ce26f4360dcb463fe8b4e56 (matrix);
		}
	}

	/// <summary>
	/// Copies the drawn entry's four metric fields and bltd value into etop, so the advance made at
	/// the start of the next call uses them.
	/// </summary>
	private void ApplyGlyphEntry (RenderContext context, Canvas canvas, GlyphEntry entry, ObjectDictionary font)
	{
		etop.blsu = entry.blsu;
		etop.blst = entry.blst;
		etop.blsv = entry.blsv;
		etop.blsx = entry.blsx;
		etop.blte (entry.bltd ());

		// An ftp entry is drawn as text on the canvas. Any other entry is cast to hrx and throws
		// if it is not one; when its program is present, the program is handed on between a uvs
		// and an hys.
		if (entry is ftp)
		{
			canvas.__n7e1d0e0f5488ce97dfcb4503 (((ftp) entry).__n606e64be9ca8b3fa594550e7 (), entry.bltd (), 0f, 0f, context);
		}
		else if (((hrx) entry).__n6f588dd1e04152c49f917e95 () != null)
		{
			((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new uvs ());
			((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (((hrx) entry).__n6f588dd1e04152c49f917e95 ());
			((cxn) context.__n6d59527be0d171d5385f00c5 ()).__nf96a026960796e58fd7397d7 (new hys ());
		}

		RegisterEntry (font, entry);
	}

	/// <summary>
	/// Draws the child items collected in fontOptions inside the bounds bolr returns for position,
	/// then reports the pen delta using the record's own scales. It does nothing when fontOptions
	/// is null or holds no items.
	/// </summary>
	public void DrawChildren (RenderContext context, int position)
	{
		if (fontOptions != null && fontOptions.bols ().Count > 0)
		{
			Canvas canvas = context.__nf1e6bd0ebb9c92c642024740 ();
			RectangleF bounds = fontOptions.bolr (position);
			canvas.daiz (bounds, context);

			for (int i = 0; i < fontOptions.bols ().Count; i++)
			{
				TransformRecord.dva item = fontOptions.bols () [i];
				Matrix matrix = new Matrix ();
				// Items without a bolx value are drawn with an identity matrix; items with one use
				// their own boly matrix and pass bolx to the canvas first.
				if (item.bolx != null)
				{
					matrix = item.boly;
					context.__nf1e6bd0ebb9c92c642024740 ().__n8c0e3b232a84fac81c53bf6d (item.bolx);
				}

				canvas.__n6ce26f4360dcb463fe8b4e56 (matrix);
				canvas.__n7e1d0e0f5488ce97dfcb4503 ((gga) null, item.bolw, 0f, 0f, context);
				// Each item moves the pen horizontally by its bolz width only.
				canvas.__n75f1ee71e093cca1857eab69 (item.bolz, 0d);
			}

			PointF oldPosition = canvas.__nb2a176f335fa190958bb0447 ().Value;
			context.__neb58ea07f9465dd6d9c0cd4d ();
			PointF newPosition = context.__nf1e6bd0ebb9c92c642024740 ().__nb2a176f335fa190958bb0447 ().Value;
			context.__nf1e6bd0ebb9c92c642024740 ().__n77c5319e3c663b6fb841a363 ().fhqn (newPosition.X - oldPosition.X * fontOptions.bolu (), newPosition.Y - oldPosition.Y * fontOptions.bolv ());
		}
	}

	/// <summary>
	/// Sums glyph widths and heights for a string and concatenates each glyph's bltd text. It
	/// returns {text, RectangleF(0,0,width,height)}. As a side effect etop is left at the last
	/// glyph's entry. The font must hold a dkh under the metrics key, or the cast throws.
	/// </summary>
	protected internal object [] MeasureText (ObjectDictionary font, string content, bool flag)
	{
		IntArrayObject encodingArray = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924708729));
		ObjectDictionary glyphs = font.__ndfb004d1a8353c2a45891748 (ResourceStrings.GetText (-924708622));
		trg metrics = ((dkh) font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924349891))).__ndecc329b8463f2a22add9353 ();
		float width = 0f;
		float height = 0f;
		StringBuilder builder = new StringBuilder ();

		for (int i = 0; i < content.Length; i++)
		{
			int ch = content [i];
			PdfName name = encodingArray.__nc53b558f3d42f8778fc3c9dc (ch);

			// Line feed and carriage return codes whose glyph name contains the resource string
			// are left out of both the size and the text.
			if (name.__na932e953bd7dee836a00410c ().Contains (ResourceStrings.GetText (-924329522)) && (ch == 10 || ch == 13))
			{
				continue;
			}

			etop = GetOrCreateNameEntry (font, name, flag);
			// A zero-width cache entry falls back to the glyph dictionary's entry of the same
			// name.
			if (etop.blst == 0f && glyphs.__n388a460bf7cf28ecdf7de555 (name))
			{
				etop = (GlyphEntry) glyphs.__n94a8c097c199117cde661a1c ((PdfObject) name);
			}

			// Widths are rescaled only when the metrics value exceeds 2048; for example 4096 over
			// aytt() 1000 gives scale 4.096. The same scale applies to every glyph.
			float scale = 1f;
			if (metrics.fgvr ().aytm ().bkuf () > 2048)
			{
				scale = metrics.fgvr ().aytm ().bkuf () / metrics.fgvr ().aytt ();
			}

			// Heights are added, not maximised, so two glyphs of height 700 give 1400.
			width += etop.blst * scale;
			height += etop.blsu;
			builder.Append (etop.bltd ());
		}

		return new object [] { builder.ToString (), new RectangleF (0f, 0f, width, height) };
	}

	/// <summary>
	/// Maps position through encodingArray to an index into fontArray. For example position 1 with
	/// encodingArray {0, 2} records fontArray[2] as the descendant. It also resets the flag and
	/// offset used by the type 0 schemes.
	/// </summary>
	private ObjectDictionary LoadDescendantFont (int position, ObjectDictionary font, IntArrayObject encodingArray, IntArrayObject fontArray)
	{
		int fontIndex = encodingArray.__nf75dc227bf947750e9d1e9e6 (position);
		ObjectDictionary descendant = fontArray.__ndfb004d1a8353c2a45891748 (fontIndex);
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346698), (PdfObject) descendant);
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346625), 0);
		font.__nebe8db1056fcf36cacfaa418 (ResourceStrings.GetText (-924346663), false);
		RegisterFontMatrix (descendant);
		return descendant;
	}

	/// <summary>
	/// Records the font's four matrix values, without translation, in fontOptions. This happens
	/// only for fonts with the dkh key and only while a TransformRecord is present.
	/// </summary>
	private void RegisterFontMatrix (ObjectDictionary font)
	{
		if (fontOptions != null && font.__n94a8c097c199117cde661a1c (ResourceStrings.GetText (-924349891)) != null)
		{
			float [] values = font.__n32ef91e654f04fd8ffcf711e (ResourceStrings.GetText (-924708667)).__neac8d32bdddba229d3ea4c38 ();
			Matrix matrix = new Matrix (values [0], values [1], values [2], values [3], 0f, 0f);
			fontOptions.boll (font, matrix);
		}
	}
}
