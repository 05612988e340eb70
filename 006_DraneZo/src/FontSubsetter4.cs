/*
 * Builds and adjusts font dictionaries for a text drawing context. A font is resolved by name from
 * the context's local or global maps or created fresh, and embedded font bytes are loaded into a
 * FontReference. Scaled copies are derived for a text matrix, their metrics rescaled, a glyph
 * subset can be embedded, and glyph widths are read back as advances. The shared state lives in
 * ConfigTable entries keyed by decoded strings: a StateOperator holding the FontReference, a glyph
 * table, a widths table, an encoding array and an info child table carrying font bytes.
 * ApplyTransform may call LoadFont when the glyph table outgrows the loaded font and always ends
 * in ScaleMetrics. Process installs the resolved font as the current scope's text style, which
 * GetAdvance then reads through ReadValue.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using sys = System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
[Serializable]
internal class FontSubsetter4 : ArgumentHandler
{
	protected int Ordinal;

	protected internal TextItem GlyphTable;

	protected internal TextRunBuilder2 FontTable;

	/// <summary>
	/// Shared by all instances; incremented once at the end of each LoadFont call that gets past
	/// building its state operator.
	/// </summary>
	private static int loadedFontCount;

	protected int MinX = 0;

	protected int MaxX = 32766;

	protected int MinY = 0;

	protected int MaxY = 32764;

	protected int MinScale = 0;

	protected int MaxScale = 32765;

	public FontSubsetter4()
	{
	}

	/// <summary>
	/// Built with ComponentFactory.CreateComponents as its value factory, so the handler array
	/// comes from that method rather than being allocated on each GetChildren call here.
	/// </summary>
	private static PerThreadCache<ArgumentHandler[]> childrenCache = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(FontSubsetter4.ComponentFactory.Instance.CreateComponents));

	public static FontFactory5 Registry = new FontFactory5();

	/// <summary>
	/// Returns the array held by childrenCache as is; callers share it, so altering its slots
	/// changes what later callers see.
	/// </summary>
	public override ArgumentHandler[] GetChildren()
	{
		ArgumentHandler[] children = childrenCache.GetValue();
		return children;
	}

	/// <summary>
	/// Resolution order: a copy of a global-map match first, then the binding table's font entry,
	/// and only if both give null a new FontDictionary built from a font created for the name's
	/// text. The result is therefore non-null unless CreateFont or the constructor throws.
	/// </summary>
	public static ConfigTable GetOrCreateNode(ExecutionContext context, StringLiteral name)
	{
		ConfigTable result = null;
		// A global match is copied with CreateCopy(false, false) so the caller's changes do not
		// reach the node kept in the global map.
		ConfigTable match = FontSubsetter3.FindMatchingNode(name, null, context.GetGlobalMap());
		if (match != null)
		{
			result = (ConfigTable)match.CreateCopy(false, false);
		}
		else
		{
			result = (ConfigTable)context.GetBindingTable().GetFonts().GetEntry(name);
		}
		if (result == null)
		{
			context.GetBindingTable().GetMissing().GetEntry(name);
			string fontName = name.GetText();
			string family = FontSubsetter3.MapFontFamily(fontName);
			FontReference font = FontFactory5.GetInstance2().CreateFont(fontName);
			result = new FontDictionary(font, family, (PayloadNode2)null, (ConfigTable)null, (ConfigTable)null, (string)null, -1, context.IsStrict());
		}
		return result;
	}

	/// <summary>
	/// Stores a freshly computed font hash in entry, sets its level to 2, then inserts it into
	/// target under key. The hash is written before the insert, so target receives the entry
	/// already carrying it.
	/// </summary>
	protected internal virtual void AppendEntry(ConfigTable target, ProtocolMessage key, ConfigTable entry)
	{
		entry.GetEntry(StringDecoder2.GetString(1580211343));
		CodeToken hash = new CodeToken(FontSubsetter3.ComputeFontHash(entry));
		entry.SetEntry(StringDecoder2.GetString(1580211343), hash);
		entry.TrySetLevel(2);
		// Any exception from the insert is swallowed, so a failed insert leaves target unchanged
		// and the caller gets no signal; entry still keeps the hash and level set above.
		try
		{
			target.SetEntry(key, entry);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Returns a font dictionary for the text matrix matrix, which must have at least six elements.
	/// Without a state entry it returns a clone whose font matrix is multiplied by matrix.
	/// Otherwise it builds a new FontDictionary from a derived FontReference and copies selected
	/// entries into it. That path may write the cached encoding and glyph table into font itself
	/// and may reload font through LoadFont.
	/// </summary>
	protected internal virtual ConfigTable ApplyTransform(ConfigTable font, float[] matrix, ExecutionContext context)
	{
		context.GetCurrentScope();
		StateOperator state = (StateOperator)font.GetEntry(StringDecoder2.GetString(1580211350));
		// No state operator means no loaded FontReference, so only the matrix entry can be
		// transformed. The clone keeps the input font unchanged by this branch.
		if (state == null)
		{
			float[] fontMatrix = font.GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
			System.Drawing.Drawing2D.Matrix product = new System.Drawing.Drawing2D.Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], fontMatrix[4], fontMatrix[5]);
			// Matrix.Multiply prepends its argument by default, so the product is the user matrix
			// followed by the font matrix. With font matrix (0.001,0,0,0.001,0,0) and matrix
			// (12,0,0,12,0,0), Elements becomes (0.012,0,0,0.012,0,0).
			product.Multiply(new System.Drawing.Drawing2D.Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]));
			fontMatrix = product.Elements;
			ConfigTable copy = (ConfigTable)font.CloneMessage();
			copy.SetEntry(StringDecoder2.GetString(1580572494), new PayloadNode2(fontMatrix, context.IsStrict()));
			return copy;
		}
		ProtocolMessage nameEntry = font.GetEntry(StringDecoder2.GetString(1580571882));
		string fontName = nameEntry.ToString();
		// The name entry may be a plain string literal or a text segment; any other type falls
		// back to its ToString text.
		if (nameEntry is StringLiteral)
		{
			fontName = ((StringLiteral)nameEntry).GetText();
		}
		else if (nameEntry is TextSegment2)
		{
			fontName = ((TextSegment2)nameEntry).ToText();
		}
		ProtocolMessage glyphEntries = font.GetEntry(StringDecoder2.GetString(1580572541));
		ConfigTable glyphs = null;
		// A global-map match supplies the encoding array and glyph table, which are written into
		// font itself. For font type 42 it also supplies the sign matrix used later.
		ConfigTable cached = FontSubsetter3.FindMatchingNode(nameEntry, font, context.GetGlobalMap());
		// Default sign matrix is the identity. It replaces the result's font matrix only for type
		// 42 fonts that had a cached match.
		ArrayNode signMatrix = new ArrayNode(new double[] { 1d, 0d, 0d, 1d, 0d, 0d }, false);
		if (cached != null)
		{
			font.GetEntries()[new StringLiteral(StringDecoder2.GetString(1580571784))] = (ArrayNode)cached.GetNode(StringDecoder2.GetString(1580571784)).Clone();
			font.GetEntries()[new StringLiteral(StringDecoder2.GetString(1580572541))] = cached.GetChildTable(StringDecoder2.GetString(1580572541)).CreateCopy(false, false);
			ArrayNode cachedMatrix = cached.GetNode(StringDecoder2.GetString(1580572494));
			// Keeps only the signs of the cached diagonal, e.g. a cached matrix
			// (0.001,0,0,-0.001,0,0) gives (1,0,0,-1,0,0).
			signMatrix = new ArrayNode(new double[] { System.Math.Sign(cachedMatrix.GetDouble(0)), 0d, 0d, System.Math.Sign(cachedMatrix.GetDouble(3)), 0d, 0d }, cachedMatrix.IsEmpty());
		}
		else if (state != null && glyphEntries != null && font.GetNode(StringDecoder2.GetString(1580212084)) != null)
		{
			glyphs = (ConfigTable)glyphEntries;
			// When the glyph table holds more entries than the loaded font has glyphs, the font is
			// reloaded from its stored data. The state operator is then reread because LoadFont
			// replaces it.
			if (glyphs.EntryCount() > state.GetState().GetFontSpec().GetFont().GetGlyphs().GetCount())
			{
				LoadFont((FontDictionary)font, context);
				state = (StateOperator)font.GetEntry(StringDecoder2.GetString(1580211350));
				// After a reload, a set state flag is cleared and the name found above is written
				// back onto the font.
				if (font.GetState())
				{
					font.SetState(false);
					font.SetName(fontName);
				}
			}
		}
		string encodingName = font.GetString(StringDecoder2.GetString(1580211363));
		FontReference reference = state.GetState();
		// The derived reference uses matrix's diagonal as scales and its off-diagonal entries as
		// skews; translation elements 4 and 5 are ignored.
		float scaleY = matrix[3];
		float scaleX = matrix[0];
		float skewY = matrix[1];
		float skewX = matrix[2];
		// Combines with the loaded font's own transform. Element 3 is negated, so a reference
		// transform (1,0,0,-1) keeps scaleY's sign: matrix (12,0,0,12) gives scaleX 12 and scaleY
		// 12.
		if (reference.GetTransform() != null)
		{
			scaleY *= -reference.GetTransform().Elements[3];
			scaleX *= reference.GetTransform().Elements[0];
		}
		System.Drawing.Drawing2D.Matrix transform = null;
		// A zero matrix[3] marks a rotated matrix. The scale and skew positions are swapped so the
		// derived transform still carries the nonzero values on its diagonal.
		if (!(matrix[3] == 0f))
		{
			transform = new System.Drawing.Drawing2D.Matrix(scaleX, skewY, skewX, scaleY, 0f, 0f);
		}
		else
		{
			transform = new System.Drawing.Drawing2D.Matrix(skewY, scaleX, scaleY, skewX, 0f, 0f);
		}
		reference = reference.Derive(transform);
		float[] relative = new float[] { 1f, 0f, 0f, 1f, 0f, 0f };
		// The relative matrix normalises matrix by matrix[3], so the derived reference carries the
		// size and this entry keeps only the shape. Matrix (12,0,0,12) gives (1,0,0,1,0,0), and
		// (10,0,2,10) gives (1,0,0.2,1,0,0).
		if (!(matrix[3] == 0f))
		{
			relative = new float[] { matrix[0] / matrix[3], matrix[1] / matrix[3], matrix[2] / matrix[3], 1f, 0f, 0f };
		}
		else
		{
			// Rotated case divides by matrix[1] instead: (0,10,-10,0) gives (0,1,-1,0,0,0). If
			// matrix[1] is also zero, the float divisions produce infinities or NaN rather than
			// throwing.
			relative = new float[] { matrix[0] / matrix[1], matrix[1] / matrix[1], matrix[2] / matrix[1], matrix[3] / matrix[1], 0f, 0f };
		}
		if (font.GetNode(StringDecoder2.GetString(1580212047)) != null)
		{
			float[] existing = font.GetNode(StringDecoder2.GetString(1580212047)).ToFloatArray();
			System.Drawing.Drawing2D.Matrix existingMatrix = new System.Drawing.Drawing2D.Matrix(existing[0], existing[1], existing[2], existing[3], existing[4], existing[5]);
			System.Drawing.Drawing2D.Matrix combined = new System.Drawing.Drawing2D.Matrix(relative[0], relative[1], relative[2], relative[3], relative[4], relative[5]);
			// An existing entry under this key is folded in with the same prepend order, so the
			// new relative matrix is applied before the stored one.
			combined.Multiply(existingMatrix);
			relative = new float[] { combined.Elements[0], combined.Elements[1], combined.Elements[2], combined.Elements[3], combined.Elements[4], combined.Elements[5] };
		}
		glyphEntries = font.GetEntry(StringDecoder2.GetString(1580572541));
		ConfigTable widths = null;
		if (glyphEntries != null)
		{
			glyphs = (ConfigTable)glyphEntries;
			widths = font.GetChildTable(StringDecoder2.GetString(1580472797));
		}
		int fontType = -1;
		if (font.GetEntry(StringDecoder2.GetString(1580472787)) != null)
		{
			fontType = font.GetInt(StringDecoder2.GetString(1580472787));
		}
		// The glyph and widths tables passed in are those found on font, or null when font has no
		// glyph entry.
		FontDictionary result = new FontDictionary(reference, encodingName, (PayloadNode2)font.GetNode(StringDecoder2.GetString(1580571784)), glyphs, widths, fontName, fontType, context.IsStrict());
		result.SetEntry(StringDecoder2.GetString(1580212047), new PayloadNode2(relative, context.IsStrict()));
		result.SetEntry(StringDecoder2.GetString(1580571861), font.GetEntry(StringDecoder2.GetString(1580571861)));
		result.SetEntry(StringDecoder2.GetString(1580211343), new CodeToken(FontSubsetter3.ComputeFontHash(result)));
		// Metrics are scaled with the diagonal only, built from the already combined scaleX and
		// scaleY.
		ScaleMetrics(result, new float[] { scaleX, 0f, 0f, scaleY, 0f, 0f }, context.IsStrict());
		fontType = font.GetInt(StringDecoder2.GetString(1580472787));
		// This reads the type entry without a presence check, unlike the read above, so it relies
		// on font carrying that entry.
		if (fontType == 1 || fontType == 42)
		{
			FontSubsetter3.CopyUnlistedNodes(font, result, FontSubsetter3.ExcludedKeys);
			if (fontType == 42)
			{
				if (cached != null)
				{
					// For type 42 fonts with a cached match, the result's font matrix becomes the
					// sign-only matrix computed earlier.
					result.GetEntries()[new StringLiteral(StringDecoder2.GetString(1580572494))] = signMatrix;
				}
				ConfigTable sourceInfo = font.GetChildTable(StringDecoder2.GetString(1580571656));
				ConfigTable targetInfo = result.GetChildTable(StringDecoder2.GetString(1580571656));
				ArrayNode fontFile = sourceInfo.GetNode(StringDecoder2.GetString(1580211788));
				if (fontFile != null)
				{
					targetInfo.SetEntry(StringDecoder2.GetString(1580211788), fontFile);
				}
				ProtocolMessage firstEntry = sourceInfo.GetEntry(StringDecoder2.GetString(1580229647));
				if (firstEntry != null)
				{
					targetInfo.SetEntry(StringDecoder2.GetString(1580229647), firstEntry);
				}
				ProtocolMessage secondEntry = sourceInfo.GetEntry(StringDecoder2.GetString(1580229664));
				if (secondEntry != null)
				{
					targetInfo.SetEntry(StringDecoder2.GetString(1580229664), secondEntry);
				}
			}
			ProtocolMessage unitsEntry = font.GetEntry(StringDecoder2.GetString(1580572441));
			if (unitsEntry != null)
			{
				double units = ((NumericValue5)unitsEntry).GetDouble();
				// Equals scaleY times units divided by 1000: units 2 and scaleY 10 give 10 / 500 =
				// 0.02. A units value of 0 gives 1000/0 = infinity, so the stored value becomes 0.
				units = scaleY / (1000d / units);
				result.SetEntry(StringDecoder2.GetString(1580572441), units);
			}
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the font's loaded state from its stored table data. The info child is replaced by a
	/// fresh table keeping two entries, and flags and a new empty widths table are set. Building
	/// dispatches to BuildTransformedNode or BuildTextNode, and the state operator's FontReference
	/// is then adjusted. The font dictionary is mutated in place.
	/// </summary>
	public static void LoadFont(FontDictionary font, ExecutionContext context)
	{
		byte[] fontData = FontSubsetter3.MergeTableData(font);
		string fullName = font.GetString(StringDecoder2.GetString(1580571882));
		object[] spec = FontSubsetter3.ParseFontSpec(fullName);
		string family = (string)spec[0];
		System.Drawing.FontStyle style = (System.Drawing.FontStyle)spec[1];
		string variant = (string)spec[2];
		ConfigTable glyphs = font.GetChildTable(StringDecoder2.GetString(1580572541));
		ArrayNode encoding = font.GetNode(StringDecoder2.GetString(1580571784));
		ProtocolMessage stateEntry = font.GetEntry(StringDecoder2.GetString(1580211350));
		ConfigTable oldInfo = font.GetChildTable(StringDecoder2.GetString(1580571656));
		// The new info table replaces the old one before building, so only the two entries copied
		// below survive from the previous info.
		ConfigTable info = new ConfigTable(context.IsStrict());
		font.SetEntry(StringDecoder2.GetString(1580571656), info);
		if (oldInfo != null)
		{
			ProtocolMessage firstEntry = oldInfo.GetEntry(StringDecoder2.GetString(1580229647));
			if (firstEntry != null)
			{
				info.SetEntry(StringDecoder2.GetString(1580229647), firstEntry);
			}
			ProtocolMessage secondEntry = oldInfo.GetEntry(StringDecoder2.GetString(1580229664));
			if (secondEntry != null)
			{
				info.SetEntry(StringDecoder2.GetString(1580229664), secondEntry);
			}
		}
		ConfigTable metricsTable = font.GetChildTable(StringDecoder2.GetString(1580211329));
		ConfigTable cidInfo = null;
		if (metricsTable != null)
		{
			cidInfo = metricsTable.GetChildTable(StringDecoder2.GetString(1580211727));
		}
		object[] fontKey = FontSubsetter3.GetFontKey(encoding);
		IStringFormatter2 formatter = (IStringFormatter2)fontKey[0];
		string encodingName = (string)fontKey[1];
		PageFlags flags = null;
		// Flags come from the encoding and glyph table. When the metrics table has a cidInfo
		// child, flags are created if needed and always marked hidden.
		flags = FontSubsetter3.CreateSubset(encoding, glyphs, context.IsStrict());
		if (cidInfo != null)
		{
			if (flags == null)
			{
				flags = new PageFlags(font.IsEmpty());
			}
			flags.SetIsHidden(true);
		}
		font.SetEntry(StringDecoder2.GetString(1580212074), flags);
		ConfigTable widths = new ConfigTable(context.IsStrict());
		font.SetEntry(StringDecoder2.GetString(1580472797), widths);
		OpenTypeFont openType = null;
		// Parse failures leave openType null, and the builders receive null in that case.
		try
		{
			openType = (OpenTypeFont)PdfElement.FromIdWithBytes(FontFormat.TrueType, fontData);
		}
		catch (System.Exception)
		{
		}
		StateOperator stateOperator = null;
		// The presence of cidInfo inside the metrics table selects which builder creates the state
		// operator.
		if (cidInfo != null)
		{
			stateOperator = FontSubsetter3.BuildTransformedNode(font, context, encoding, glyphs, info, widths, cidInfo, formatter, encodingName, stateEntry, flags, openType, fullName, family, variant, style);
		}
		else
		{
			stateOperator = FontSubsetter3.BuildTextNode(font, context, encoding, glyphs, info, widths, formatter, encodingName, stateEntry, flags, openType, fullName, family, variant, style);
		}
		FontReference reference = stateOperator.GetState();
		// A font with no earlier state gets a vertically flipped transform and the style parsed
		// from its name. A font that had state keeps the previous operator's transform instead.
		if (stateEntry == null)
		{
			System.Drawing.Drawing2D.Matrix transform = reference.GetTransform();
			// Matrix.Multiply prepends the flip (1,0,0,-1). An identity transform therefore
			// becomes (1,0,0,-1).
			System.Drawing.Drawing2D.Matrix flip = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, 0f);
			transform.Multiply(flip);
			reference = reference.Derive(transform);
			// If the product is identity, the font's transform already was a flip, and the
			// reference is derived with the flip once more.
			if (reference.GetTransform().IsIdentity)
			{
				reference = reference.Derive(flip);
			}
			if (!(reference.GetFontSpec().GetStyle() == style))
			{
				reference = reference.Derive(style);
			}
			stateOperator.SetState(reference);
		}
		else
		{
			// Reuses the previous state's transform so a reload does not lose an earlier derived
			// scale.
			System.Drawing.Drawing2D.Matrix transform = ((StateOperator)stateEntry).GetState().GetTransform();
			reference = reference.Derive(transform);
			stateOperator.SetState(reference);
		}
		loadedFontCount++;
	}

	/// <summary>
	/// Acts only when the font has the marker child table; otherwise it does nothing. It loads the
	/// embedded font file from the info table and, for glyph names outside the glyph table's
	/// TextItem entries, obtains glyph ids and maps them to characters in that font's encoding.
	/// </summary>
	private void RebuildEncoding(ConfigTable font)
	{
		ConfigTable marker = font.GetChildTable(StringDecoder2.GetString(1580211976));
		if (marker != null)
		{
			ConfigTable glyphs = font.GetChildTable(StringDecoder2.GetString(1580572541));
			ArrayNode encoding = font.GetNode(StringDecoder2.GetString(1580571784));
			ConfigTable info = font.GetChildTable(StringDecoder2.GetString(1580571656));
			PayloadNode2 fontFile = (PayloadNode2)info.GetNode(StringDecoder2.GetString(1580211788));
			OpenTypeFont openType = (OpenTypeFont)PdfElement.FromIdWithBytes(FontFormat.TrueType, fontFile.GetPayload2());
			string encodingName = StringDecoder2.GetString(1580208336);
			// A 257-element encoding carries its encoding name in element 256; otherwise the
			// default decoded name is used. Elements 0 to 255 are cast to StringLiteral, so the
			// encoding needs at least 256 of them.
			if (encoding.Count() == 257)
			{
				encodingName = encoding.GetText(256).GetText();
			}
			IStringFormatter2 formatter = FontRegistry.GetInstance().GetFormatter(encodingName);
			// First pass walks the 256 codes and calls GetGlyphId for each named glyph that is not
			// yet a TextItem in the glyph table.
			for (int code = 0; code < 256; code++)
			{
				StringLiteral glyphName = (StringLiteral)encoding.GetElement(code);
				if (!glyphName.GetText().Equals(StringDecoder2.GetString(1580668227)))
				{
					char character = formatter.LookupChar(glyphName.GetText());
					// When LookupChar returns 65535 (char.MaxValue), the code itself is used as
					// the character.
					if (character == 65535)
					{
						character = (char)code;
					}
					if (!(glyphs.GetEntry(glyphName.GetText()) is TextItem))
					{
						FontSubsetter3.GetGlyphId(glyphs, glyphName, null);
					}
				}
			}
			// Second pass maps each remaining non-TextItem glyph to the character its name looks
			// up. The glyph id is cast to ushort, so ids above 65535 wrap.
			foreach (ProtocolMessage key in glyphs.GetKeys())
			{
				StringLiteral glyphName = (StringLiteral)key;
				if (!glyphName.GetText().Equals(StringDecoder2.GetString(1580668227)) && !(glyphs.GetEntry(glyphName.GetText()) is TextItem))
				{
					char character = formatter.LookupChar(glyphName.GetText());
					uint glyphId = FontSubsetter3.GetGlyphId(glyphs, glyphName, null);
					openType.Encoding().MapGlyph((ushort)glyphId, character);
				}
			}
		}
	}

	/// <summary>
	/// When the font has a metrics entry, that entry is replaced by a new table holding two fixed
	/// values divided by matrix[3]. Otherwise, for font type 0, each descendant in the descendants
	/// array is scaled recursively with the same matrix.
	/// </summary>
	private void ScaleMetrics(ConfigTable font, float[] matrix, bool strict)
	{
		if (font.GetEntry(StringDecoder2.GetString(1580211329)) != null)
		{
			ConfigTable metrics = new ConfigTable(strict);
			font.SetEntry(StringDecoder2.GetString(1580211329), metrics);
			metrics.SetEntry(StringDecoder2.GetString(1580572659), new NumericValue5(-0.20000000298023224));
			metrics.SetEntry(StringDecoder2.GetString(1580572571), new NumericValue5(0.07500000298023224));
			if (metrics.GetEntry(StringDecoder2.GetString(1580572659)) != null)
			{
				double position = metrics.GetDouble(StringDecoder2.GetString(1580572659));
				// Divided by the signed scale, so a negative matrix[3] flips the sign: -0.2 with
				// matrix[3] = 10 gives -0.02, and with -10 gives 0.02.
				position /= matrix[3];
				metrics.SetEntry(StringDecoder2.GetString(1580572659), new NumericValue5(position));
			}
			if (metrics.GetEntry(StringDecoder2.GetString(1580572571)) != null)
			{
				double thickness = metrics.GetDouble(StringDecoder2.GetString(1580572571));
				// Divided by the absolute scale so the value keeps its sign: 0.075 with matrix[3]
				// = ±10 gives 0.0075.
				thickness /= System.Math.Abs(matrix[3]);
				metrics.SetEntry(StringDecoder2.GetString(1580572571), new NumericValue5(thickness));
			}
		}
		else
		{
			// Fonts of other types without a metrics entry are left untouched.
			if (font.GetInt(StringDecoder2.GetString(1580472787)) == 0)
			{
				PayloadNode2 descendants = (PayloadNode2)font.GetEntry(StringDecoder2.GetString(1580233662));
				for (int index = 0; index < descendants.Count(); index++)
				{
					ConfigTable descendant = descendants.GetBinding(index);
					ScaleMetrics(descendant, matrix, strict);
				}
			}
		}
	}

	/// <summary>
	/// Reads the font's type and state entry, resolves the font to use, attaches a new empty table
	/// under a fixed key and makes it the current scope's text style. GetAdvance later reads the
	/// widths from that style.
	/// </summary>
	protected internal virtual void Process(ExecutionContext context, ConfigTable font)
	{
		int fontType = font.GetInt(StringDecoder2.GetString(1580472787));
		ProtocolMessage stateEntry = font.GetEntry(StringDecoder2.GetString(1580211350));
		ConfigTable resolved = ResolveNode(fontType, font, stateEntry, context);
		// Each call replaces the value under this key on the resolved table, which may be a node
		// taken from the local or global map.
		resolved.SetEntry(StringDecoder2.GetString(1580228849), new ConfigTable(context.IsStrict()));
		context.GetCurrentScope().SetTextStyle(resolved);
	}

	/// <summary>
	/// Only font types 1, 3 and 32 without a state entry are looked up by name. The local map is
	/// searched before the global map and the first match wins. In every other case, including no
	/// match, font is returned unchanged.
	/// </summary>
	protected ConfigTable ResolveNode(int fontType, ConfigTable font, ProtocolMessage stateEntry, ExecutionContext context)
	{
		switch (fontType)
		{
		case 1:
		case 3:
		case 32:
		{
			if (stateEntry == null)
			{
				ProtocolMessage name = font.GetEntry(StringDecoder2.GetString(1580571882));
				ConfigTable match = FontSubsetter3.FindMatchingNode(name, font, context.GetLocalMap());
				if (match != null)
				{
					return match;
				}
				match = FontSubsetter3.FindMatchingNode(name, font, context.GetGlobalMap());
				if (match != null)
				{
					return match;
				}
			}

			break;
		}
		}

		return font;
	}

	/// <summary>
	/// Walks up the chain of parent entries starting from table's parent; table itself is never
	/// modified. At each parent whose kind is 2, 4 to 7 or 9 it removes one entry and continues
	/// upward. The walk stops at the first parent with another kind or with no parent.
	/// </summary>
	protected void RemoveLinks(ConfigTable table)
	{
		ProtocolMessage parent = table.GetEntry(StringDecoder2.GetString(1580233631));
		if (parent != null)
		{
			table = (ConfigTable)parent;
			int kind = table.GetInt(StringDecoder2.GetString(1580233641));
			if (kind == 2 || (kind > 3 && kind < 8) || kind == 9)
			{
				table.Remove(StringDecoder2.GetString(1580233674));
				RemoveLinks(table);
			}
		}
	}

	/// <summary>
	/// Returns the width of the glyph for code in the current text style. For font types 1, 3 and
	/// 42, code indexes the encoding array to get the glyph name; every other type looks up one
	/// fixed name.
	/// </summary>
	public static float GetAdvance(ExecutionContext context, int code)
	{
		DrawingState scope = context.GetCurrentScope();
		ConfigTable font = scope.GetTextStyle();
		int fontType = font.GetInt(StringDecoder2.GetString(1580472787));
		StringLiteral glyphName;
		switch (fontType)
		{
		case 1:
		case 3:
		case 42:
		{
			glyphName = font.GetNode(StringDecoder2.GetString(1580571784)).GetText(code);
			break;
		}
		default:
		{
			glyphName = new StringLiteral(StringDecoder2.GetString(1580668227));
			break;
		}
		}

		float advance = ReadValue(font, glyphName);
		return advance;
	}

	/// <summary>
	/// Returns 0 when the font has no widths table or the table has no entry for glyphName.
	/// Otherwise the stored value is cast to NumericValue3, so an entry of any other type throws
	/// InvalidCastException.
	/// </summary>
	protected internal static float ReadValue(ConfigTable font, StringLiteral glyphName)
	{
		ConfigTable widths = font.GetChildTable(StringDecoder2.GetString(1580472797));
		float result;
		if (widths == null)
		{
			result = 0f;
		}
		else
		{
			ProtocolMessage width = widths.GetEntry(glyphName);
			result = width == null ? 0f : ((NumericValue3)width).ToSingle();
		}

		return result;
	}

	/// <summary>
	/// Every call throws, with the handler's runtime type appended to the message.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		throw new System.Exception(StringDecoder2.GetString(1580233120) + GetType());
	}

	/// <summary>
	/// True only when the current scope draws onto a RecordingCanvas.
	/// </summary>
	protected bool IsOutlineFont(ExecutionContext context)
	{
		bool result = context.GetCurrentScope().GetSurface() is RecordingCanvas;
		return result;
	}

	/// <summary>
	/// Copies a label, items, indices, version and mode from source into target and stores target
	/// back into source under a fixed key. The next call with the same source therefore replaces
	/// that link.
	/// </summary>
	protected internal SegmentedText2 FillMetrics(ConfigTable source, SegmentedText2 target)
	{
		string label = source.GetString(StringDecoder2.GetString(1580223662));
		target.SetLabel5(label);
		ProtocolMessage entry = source.GetEntry(StringDecoder2.GetString(1580228679));
		// A single entry with a payload becomes a one-element items array. Otherwise the entry is
		// treated as an array: null gives zero items, and elements without a payload leave null
		// slots.
		if (entry != null && entry.HasPayload())
		{
			target.SetItems(new ConfigTable[]
			{
				entry.GetPayload()
			});
		}
		else
		{
			// A non-null entry that has no payload and is not a PayloadNode2 makes this cast
			// throw.
			PayloadNode2 items = (PayloadNode2)entry;
			target.SetItems(new ConfigTable[items == null ? 0 : items.Length]);
			for (int index = 0; items != null && index < items.Length; index++)
			{
				ProtocolMessage item = items.GetElement(index);
				if (item != null && item.HasPayload())
				{
					target.GetItems()[index] = item.GetPayload();
				}
			}
		}
		// One empty SegmentTable is created per item, so Segments always matches the items length.
		target.Segments = new SegmentTable[target.GetItems().Length];
		for (int index = 0; index < target.GetItems().Length; index++)
		{
			target.Segments[index] = new SegmentTable();
		}
		entry = source.GetEntry(StringDecoder2.GetString(1580572520));
		// Indices, version and mode are set only when their entries have the expected types;
		// otherwise target keeps its previous values.
		if (entry != null && entry is PayloadNode2)
		{
			PayloadNode2 indices = (PayloadNode2)entry;
			target.Indices = new int[indices.Length];
			for (int index = 0; index < indices.Length; index++)
			{
				target.Indices[index] = indices.GetInt(index);
			}
		}
		entry = source.GetEntry(StringDecoder2.GetString(1580223679));
		if (entry != null && entry is IntegerValue6)
		{
			target.Version = ((IntegerValue6)entry).GetIntValue();
		}
		entry = source.GetEntry(StringDecoder2.GetString(1580236282));
		if (entry != null && entry is IntegerValue6)
		{
			target.SetMode(((IntegerValue6)entry).GetIntValue());
		}
		source.SetEntry(StringDecoder2.GetString(1580233248), target);
		return target;
	}

	/// <summary>
	/// Embeds a subset of the font's source font containing glyphIds and makes font point at it. It
	/// rewrites the name entry, the font file bytes, the type, the state operator, the glyph and
	/// widths tables and the encoding entry. It returns the same font instance, or null when
	/// reference has no font spec.
	/// </summary>
	protected FontDictionary EmbedSubset(FontDictionary font, FontReference reference, System.Collections.Generic.List<uint> glyphIds, ArrayNode encoding, ConfigTable glyphs, ExecutionContext context)
	{
		TextFont textFont = reference.GetFontSpec();
		if (textFont == null)
		{
			return null;
		}
		StringLiteral notdef = new StringLiteral(StringDecoder2.GetString(1580668227));
		TextItem notdefGlyph = (TextItem)glyphs.GetEntry(notdef);
		string fullName = font.GetString(StringDecoder2.GetString(1580571882));
		object[] spec = FontSubsetter3.ParseFontSpec(fullName);
		string family = (string)spec[0];
		System.Drawing.FontStyle style = (System.Drawing.FontStyle)spec[1];
		_ = (string)spec[2];
		// Unless the family already has '+' at index 6, MakeUniquePair supplies a new family and
		// full name, which are then written back as the font's name.
		if (!(family.IndexOf('+') == 6))
		{
			object[] unique = FontSubsetter3.MakeUniquePair(family, fullName);
			family = (string)unique[0];
			fullName = (string)unique[1];
		}
		font.SetEntry(StringDecoder2.GetString(1580571882), new StringLiteral(fullName));
		textFont.GetFont();
		OpenTypeFont sourceFont = FontSubsetter3.LoadFontFromStream(textFont, fullName);
		// Each value in glyphIds is used twice: as a glyph id for the subset here and, below, as
		// an index into the encoding array.
		OpenTypeFont subset = (OpenTypeFont)sourceFont.ConvertFormatSubset(sourceFont.Id(), glyphIds);
		subset.SetSubject(family);
		subset.SetAuthor(fullName);
		// The three name-table resources are removed before being set, so the subset carries only
		// the new family, unique id and description.
		subset.GetTables().GetNameTable().RemoveResource(ResourceTable3.ResourceId.FontFamily);
		subset.GetTables().GetNameTable().RemoveResource(ResourceTable3.ResourceId.UniqueId);
		subset.GetTables().GetNameTable().RemoveResource(ResourceTable3.ResourceId.Description);
		subset.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.FontFamily, family);
		subset.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.UniqueId, subset.Author());
		subset.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.Description, fullName);
		// The saved bytes become the info table's font file, and the type is set to 42 so later
		// lookups treat the font accordingly.
		MemoryStream stream = new MemoryStream();
		subset.Save(stream);
		byte[] data = stream.ToArray();
		ConfigTable info = font.GetChildTable(StringDecoder2.GetString(1580571656));
		info.SetEntry(StringDecoder2.GetString(1580211788), new PayloadNode2(data, context.IsStrict()));
		font.SetEntry(StringDecoder2.GetString(1580472787), 42);
		StreamSourceBase dataSource = new ByteArrayStream(data);
		stream.Dispose();
		TrueTypeFontReader reader = new TrueTypeFontReader();
		// The bytes are read back and cached under the full name for the current surface, so the
		// subset can be found again by that name.
		ItemSettings loaded = reader.Read3(dataSource, subset.Author());
		TextFont embedded = new TextFont(textFont.GetSize(), textFont.GetStyle(), loaded);
		FontCache2.AddToCache(fullName, loaded, context.GetCurrentScope().GetSurface());
		FontReference result = new FontReference(embedded, true);
		// Applies the same flip and style adjustment as LoadFont.
		System.Drawing.Drawing2D.Matrix transform = result.GetTransform();
		System.Drawing.Drawing2D.Matrix flip = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, 0f);
		transform.Multiply(flip);
		result = result.Derive(transform);
		if (result.GetTransform().IsIdentity)
		{
			result = result.Derive(flip);
		}
		if (!(result.GetFontSpec().GetStyle() == style))
		{
			result = result.Derive(style);
		}
		StateOperator stateOperator = new StateOperator(result);
		font.SetEntry(new StringLiteral(StringDecoder2.GetString(1580211350)), stateOperator);
		// New glyph and widths tables replace the old ones, so only the notdef glyph and glyphs
		// whose lookup succeeds remain.
		ConfigTable newGlyphs = new ConfigTable(font.IsEmpty());
		font.SetEntry(new StringLiteral(StringDecoder2.GetString(1580572541)), newGlyphs);
		ConfigTable widths = new ConfigTable(font.IsEmpty());
		font.SetEntry(new StringLiteral(StringDecoder2.GetString(1580472797)), widths);
		CodeRange notdefRange = result.GetFontSpec().GetFont().GetGlyphs().Lookup('\uFFFF');
		newGlyphs.SetEntry(notdef.GetText(), notdefGlyph);
		widths.SetEntry(notdef.GetText(), notdefRange.GetEnd());
		for (int index = 0; index < glyphIds.Count; index++)
		{
			// The glyph name is taken from the encoding at the position given by the glyph id.
			StringLiteral glyphName = encoding.GetText((int)glyphIds[index]);
			uint glyphId = FontSubsetter3.GetGlyphId(glyphs, glyphName, null);
			// A lookup that throws InvalidOperationException skips that glyph, leaving it out of
			// both the glyph and widths tables.
			try
			{
				CodeRange range = result.GetFontSpec().GetFont().GetGlyphs().Lookup((char)glyphId);
				TextItem shape = new TransformedShape(range, result, glyphName.GetText(), range.GetSymbol());
				newGlyphs.SetEntry(glyphName, shape);
				widths.SetEntry(glyphName.GetText(), range.GetEnd());
			}
			catch (System.InvalidOperationException)
			{
			}
		}
		_ = (ArrayNode)encoding.CloneMessage();
		// The encoding instance passed in is stored on the font.
		font.SetEntry(new StringLiteral(StringDecoder2.GetString(1580571784)), encoding);
		return font;
	}

	protected ArrayNode BuildMatrix(System.Collections.Generic.List<int> values)
	{
		return null;
	}

	[Serializable]
	private sealed class ComponentFactory
	{
		public static readonly FontSubsetter4.ComponentFactory Instance = new FontSubsetter4.ComponentFactory();

		/// <summary>
		/// Each call allocates a new array of new handler instances.
		/// </summary>
		internal ArgumentHandler[] CreateComponents()
		{
			ArgumentHandler[] components = new ArgumentHandler[]
			{
				new ObjectReferenceRecord(),
				new StreamDictionaryBuilder(),
				new FontLookupOperator(),
				new ApplyTargetAction(),
				new MatrixRule(),
				new FontScaleOperator(),
				new ByteOperation(),
				new ElementCopier(),
				new AppendItemAction(),
				new TypeBinder2(),
				new TextRun5(),
				new TextSegment6(),
				new TransformedStroke(),
				new TextOnPath(),
				new TextWarpRun(),
				new FontSelectOperator(),
				new MatrixTransformedPath(),
				new TransformCommand(),
				new ChecksumSerializer(),
				new BoundTypesOperator(),
				new TransformStep(),
				new SerializableFilter(),
				new SetRectangleOperation(),
				new SettingsRecord(),
				new CompatibleTypeBinder(),
				new ObjectKey(),
				new ClearStateHandler(),
				new BufferInitializer(),
				new SequenceRecorder(),
				new SerializedArrayLoader(),
				new MetricsColumnWriter(),
				new ArrayAllocator(),
				new ValueArrayReader(),
				new TypeBinder(),
				new ArrayInitializer(),
				new SerializedArrayState(),
				new SlotFiller(),
				new PageBoxBinder(),
				new TransformOperator2(),
				new MetadataWriter3(),
				new DefaultPropertyInitializer(),
				new TypeListDescriptor(),
				new TransformAndStoreCommand(),
				new RangeExpander(),
				new SerializableTypeFilter()
			};
			return components;
		}
	}
}
