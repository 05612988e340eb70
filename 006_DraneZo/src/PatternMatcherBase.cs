/// <summary>
/// Base for glyph-run pattern matchers: subclasses implement Match, while the static helpers
/// compare runs of glyphs against token arrays, class maps or patterns, reading either forward from
/// a start index or backward toward zero. MatchSequence and MatchTokensSkipping step over glyphs
/// that the glyph class table and lookup flags mark as ignorable. MatchSequence also applies nested
/// lookups obtained from glyphResolver through the shared matchContext.
/// </summary>
internal abstract class PatternMatcherBase : ItemBase
{
	protected GlyphLookupContext matchContext;

	protected MatchComparer matchComparer;

	internal IGlyphResolver glyphResolver;

	protected PatternMatcherBase(MatchComparer comparer, GlyphLookupContext context, IGlyphResolver resolver)
	{
		matchComparer = comparer;
		glyphResolver = resolver;
		matchContext = context;
	}

	public abstract bool Match(GlyphRun3 run, ref int index);

	/// <summary>
	/// Walks count positions from i, stepping over ignorable glyphs and returning true as soon as
	/// the run ends. Code entries pair a sequence position with a nested lookup and are consumed in
	/// array order, so they must be sorted by position. A successful nested lookup advances num by
	/// the glyphs it consumed; otherwise i and num each move by one.
	/// </summary>
	protected bool MatchSequence(GlyphRun3 result, ref int i, int count, IndexPair[] Code)
	{
		int num = 0;
		int num2 = ((Code.Length != 0) ? 0 : Code.Length);
		while (num < count && i < result.GetCount())
		{
			while (ElementMatcher.IsSkipped(result.GetGlyph(i).GetGlyphId(), ((IStyleProperties)result.GetFont().GetSettings()).GetGlyphDefinition().GetClassTable(), matchComparer, matchComparer.GetLookupFlags()))
			{
				i++;
				if (i == result.GetCount())
				{
					return true;
				}
			}
			int num3 = i;
			bool flag = false;
			if (num2 < Code.Length && num == Code[num2].GetFirst())
			{
				flag = glyphResolver.ResolveGlyph(matchContext, Code[num2].GetSecond()).Apply(result, ref i, i + count);
				num2++;
			}
			if (!flag)
			{
				i++;
				num++;
			}
			else
			{
				num += i - num3;
			}
		}
		return true;
	}

	/// <summary>
	/// Like MatchTokens, but compares each glyph's class from classMap instead of its id.
	/// </summary>
	internal static bool MatchWithMap(GlyphRun3 run, int start, ushort[] tokens, ClassDefinition classMap, bool forward)
	{
		if (!CanFit(run, start, tokens.Length, forward))
		{
			return false;
		}
		for (int i = 0; i < tokens.Length; i++)
		{
			int num = (forward ? run.GetGlyphs()[start + i].GetGlyphId() : run.GetGlyphs()[start - i].GetGlyphId());
			int num2 = classMap.GetClass(num);
			if (tokens[i] != num2)
			{
				return false;
			}
		}
		return true;
	}

	internal static bool MatchTokens(GlyphRun3 run, int start, ushort[] tokens, bool forward)
	{
		if (!CanFit(run, start, tokens.Length, forward))
		{
			return false;
		}
		for (int i = 0; i < tokens.Length; i++)
		{
			int num = (forward ? run.GetGlyphs()[start + i].GetGlyphId() : run.GetGlyphs()[start - i].GetGlyphId());
			if (tokens[i] != num)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// When skipIgnored is false this is a plain MatchTokens. Otherwise ignorable glyphs are
	/// stepped over, setting skipped, and reaching the run end fails unless the last token has just
	/// matched.
	/// </summary>
	internal static bool MatchTokensSkipping(GlyphRun3 result, int start, ushort[] tokens, bool forward, bool skipIgnored, MatchComparer comparer, LookupFlags flags, out bool skipped)
	{
		skipped = false;
		if (!skipIgnored)
		{
			return MatchTokens(result, start, tokens, forward);
		}
		int num = start;
		if (IsAtEnd(result, num))
		{
			return false;
		}
		int i = 0;
		while (i < tokens.Length)
		{
			while (ElementMatcher.IsSkipped(result.GetGlyph(num).GetGlyphId(), ((IStyleProperties)result.GetFont().GetSettings()).GetGlyphDefinition().GetClassTable(), comparer, flags))
			{
				if (!skipped)
				{
					skipped = true;
				}
				num = ((!forward) ? (num - 1) : (num + 1));
				if (IsAtEnd(result, num))
				{
					return false;
				}
			}
			int index = result.GetGlyph(num).GetGlyphId();
			ushort num2 = tokens[i];
			if (index != num2)
			{
				return false;
			}
			num = ((!forward) ? (num - 1) : (num + 1));
			if (IsAtEnd(result, num))
			{
				return i == tokens.Length - 1;
			}
			i++;
		}
		return true;
	}

	/// <summary>
	/// Forward matching needs the last position inside the run: with count 5, start 3 and length 3,
	/// 5 &gt; 4 fails. Backward matching needs start - length + 1 to be at least 0.
	/// </summary>
	private static bool CanFit(GlyphRun3 run, int start, int length, bool forward)
	{
		if (forward)
		{
			if (start + length - 1 > run.GetCount() - 1)
			{
				return false;
			}
		}
		else if (start - length + 1 < 0)
		{
			return false;
		}
		return true;
	}

	internal static bool MatchPattern(GlyphRun3 run, int start, PatternMatcherBase.IMatchPattern pattern, bool forward)
	{
		if (!CanFit(run, start, pattern.Length(), forward))
		{
			return false;
		}
		for (int i = 0; i < pattern.Length(); i++)
		{
			int glyph = (forward ? run.GetGlyphs()[start + i].GetGlyphId() : run.GetGlyphs()[start - i].GetGlyphId());
			if (!pattern.Accepts(i, glyph))
			{
				return false;
			}
		}
		return true;
	}

	private static bool IsAtEnd(GlyphRun3 run, int index)
	{
		return index == run.GetCount();
	}

	internal interface IMatchPattern
	{
		int Length();

		bool Accepts(int position, int glyph);
	}
}
