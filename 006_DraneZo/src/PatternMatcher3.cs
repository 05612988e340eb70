abstract class PatternMatcher3 : IBoundsCheck
{
	protected BuildOptions Scope;

	protected MessageBase Options;

	internal IStyleResolver4 Resolver;

	public abstract bool TryMatch(GlyphRunBuilder2 glyphRun, ref int position);

	protected PatternMatcher3(MessageBase options, BuildOptions scope, IStyleResolver4 resolver)
	{
		Options = options;
		Resolver = resolver;
		Scope = scope;
	}

	/// <summary>
	/// Walks up to count pattern slots from position, skipping separator glyphs first; pairs must
	/// be sorted by GetFirst so each pair is tried once, in order.
	/// </summary>
	protected bool MatchRepeated(GlyphRunBuilder2 glyphRun, ref int position, int count, IndexPair[] pairs)
	{
		int i = 0;
		int pairIndex = 0;
		while (i < count && position < glyphRun.GetGlyphCount())
		{
			while (ValueMath.IsFieldMatch(glyphRun.GetGlyph(position).GetCode(), ((IDocumentStyle)glyphRun.GetFontSource().GetDescriptor()).Host().GetFieldMap(), Options, Options.GetHeader()))
			{
				position++;
				if (position == glyphRun.GetGlyphCount())
				{
					// A run that ends in separators still counts as a match.
					return true;
				}
			}
			int start = position;
			bool matched = false;
			if (pairIndex < pairs.Length && i == pairs[pairIndex].GetFirst())
			{
				// The bound is position + count from the current position, not from the start of
				// the call.
				matched = Resolver.Resolve(Scope, pairs[pairIndex].GetSecond()).MatchUntil(glyphRun, ref position, position + count);
				pairIndex++;
			}
			if (!matched)
			{
				position++;
				i++;
			}
			else
			{
				// A resolved sub-match consumes several glyphs, so the slot counter advances by
				// the glyphs it took.
				i += position - start;
			}
		}
		return true;
	}

	/// <summary>
	/// Compares mapped codes rather than raw codes: each glyph code goes through cache before the
	/// comparison.
	/// </summary>
	internal static bool MatchWithTranslator(GlyphRunBuilder2 glyphRun, int num, ushort[] expectedIncluders, CounterMap cache, bool move)
	{
		if (!FitsWithin(glyphRun, num, expectedIncluders.Length, move))
		{
			return false;
		}
		for (int i = 0; i < expectedIncluders.Length; i++)
		{
			// move reads forwards from num; otherwise index i steps backwards, so
			// expectedIncluders[0] is always the glyph at num.
			int num2 = (move ? glyphRun.GetGlyphs()[num + i].GetCode() : glyphRun.GetGlyphs()[num - i].GetCode());
			int num3 = cache.GetValue(num2);
			if (expectedIncluders[i] != num3)
			{
				return false;
			}
		}
		return true;
	}

	internal static bool MatchAt(GlyphRunBuilder2 glyphRun, int num, ushort[] expectedIncluders, bool move)
	{
		if (!FitsWithin(glyphRun, num, expectedIncluders.Length, move))
		{
			return false;
		}
		for (int i = 0; i < expectedIncluders.Length; i++)
		{
			int num2 = ((!move) ? glyphRun.GetGlyphs()[num - i].GetCode() : glyphRun.GetGlyphs()[num + i].GetCode());
			ushort num3 = expectedIncluders[i];
			if (num2 != num3)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Strict mode skips separator glyphs between expected codes and reports through hasSeparators
	/// whether any were skipped.
	/// </summary>
	internal static bool MatchWithOptions(GlyphRunBuilder2 glyphRun, int num, ushort[] expectedIncluders, bool move, bool checkStrict, MessageBase tagContext, FlagWord requiredIndicatorsMask, out bool hasSeparators)
	{
		hasSeparators = false;
		if (!checkStrict)
		{
			return MatchAt(glyphRun, num, expectedIncluders, move);
		}
		int num2 = num;
		if (IsAtEnd(glyphRun, num2))
		{
			return false;
		}
		for (int num3 = 0; num3 < expectedIncluders.Length; num3++)
		{
			while (ValueMath.IsFieldMatch(glyphRun.GetGlyph(num2).GetCode(), ((IDocumentStyle)glyphRun.GetFontSource().GetDescriptor()).Host().GetFieldMap(), tagContext, requiredIndicatorsMask))
			{
				if (!hasSeparators)
				{
					hasSeparators = true;
				}
				if (move)
				{
					num2++;
				}
				else
				{
					num2--;
				}
				// Only the upper end is tested, so a backward walk relies on num2 staying at or
				// above zero.
				if (IsAtEnd(glyphRun, num2))
				{
					return false;
				}
			}
			if (glyphRun.GetGlyph(num2).GetCode() != expectedIncluders[num3])
			{
				return false;
			}
			if (move)
			{
				num2++;
			}
			else
			{
				num2--;
			}
			if (IsAtEnd(glyphRun, num2))
			{
				// Reaching the end right after the last expected code is a match; reaching it
				// earlier is not.
				return num3 == expectedIncluders.Length - 1;
			}
		}
		return true;
	}

	/// <summary>
	/// Example: num 5, length 3 needs glyphs 5..7 forwards, or 3..5 backwards.
	/// </summary>
	private static bool FitsWithin(GlyphRunBuilder2 glyphRun, int num, int length, bool move)
	{
		if (!move)
		{
			return num - length + 1 >= 0;
		}
		return num + length - 1 <= glyphRun.GetGlyphCount() - 1;
	}

	internal static bool MatchSource(GlyphRunBuilder2 glyphRun, int num, IMatchSource predicateBuilder, bool move)
	{
		if (!FitsWithin(glyphRun, num, predicateBuilder.GetLength(), move))
		{
			return false;
		}
		for (int i = 0; i < predicateBuilder.GetLength(); i++)
		{
			int arg = (move ? glyphRun.GetGlyphs()[num + i].GetCode() : glyphRun.GetGlyphs()[num - i].GetCode());
			if (!predicateBuilder.Accepts(i, arg))
			{
				return false;
			}
		}
		return true;
	}

	private static bool IsAtEnd(GlyphRunBuilder2 glyphRun, int num)
	{
		return num == glyphRun.GetGlyphCount();
	}

	internal interface IMatchSource
	{
		int GetLength();

		bool Accepts(int index, int code);
	}
}
