/*
 * Holds a string criterion that tests formula values. Each instance keeps its original pattern
 * text and an IQueryBuilder matcher, which is built once at construction and shared by copies made
 * through WithTag. The matching entry points (TryMatch, IsEqualTo, IsBetter, MatchesText) send
 * string values to the matcher and shape the answer by the base class's Ready and IsOpen state: a
 * direct match, its negation, or a negated count or index passed to Accepts. Non-string values get
 * IsOpen(). The static helpers turn wildcard text, in which ~ escapes *, ? and itself, into an
 * exact, culture-aware, starts-with, contains or general wildcard matcher, or into
 * regular-expression text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal class CellCriteria : CellAccumulator {
	/// <summary>
	/// Original criterion text; GetPattern returns it and GetValue wraps it, while matching goes
	/// through matcher.
	/// </summary>
	protected readonly string pattern;

	protected readonly IQueryBuilder matcher;

	/// <summary>
	/// Public constructors pass flag 8 to the base only when settings is non-null;
	/// UsesGlobalization tests bit 8 of tagValue.
	/// </summary>
	internal CellCriteria(byte tag, string text, int options, Aspose.Cells.GlobalizationSettings settings)
		: base(tag, (settings != null) ? 8 : 0) {
		pattern = text;
		matcher = CreateMatcher(tag, text, options, settings);
	}

	internal CellCriteria(byte tag, StringValue2 value, int options, Aspose.Cells.GlobalizationSettings settings)
		: base(tag, (settings != null) ? 8 : 0) {
		pattern = value.GetText();
		matcher = CreateMatcher(tag, value, options, settings);
	}

	/// <summary>
	/// Protected variants OR the caller's flags with 8 under the same null-settings rule.
	/// </summary>
	protected CellCriteria(byte tag, string text, int options, Aspose.Cells.GlobalizationSettings settings, int flags)
		: base(tag, (settings != null) ? (flags | 8) : flags) {
		pattern = text;
		matcher = CreateMatcher(tag, text, options, settings);
	}

	protected CellCriteria(byte tag, StringValue2 value, int options, Aspose.Cells.GlobalizationSettings settings, int flags)
		: base(tag, (settings != null) ? (flags | 8) : flags) {
		pattern = value.GetText();
		matcher = CreateMatcher(tag, value, options, settings);
	}

	/// <summary>
	/// Uses a prebuilt matcher and passes zero flags, whatever kind of matcher it is.
	/// </summary>
	protected CellCriteria(byte tag, string text, IQueryBuilder queryMatcher)
		: base(tag, 0) {
		pattern = text;
		matcher = queryMatcher;
	}

	/// <summary>
	/// The copy keeps the same matcher reference, so matcher state is shared with source.
	/// </summary>
	protected CellCriteria(byte tag, CellCriteria source)
		: base(tag, (CellAccumulator)source) {
		pattern = source.pattern;
		matcher = source.matcher;
	}

	internal override CellAccumulator WithTag(byte tag) {
		return new CellCriteria(tag, this);
	}

	public string GetPattern() {
		return pattern;
	}

	internal IQueryBuilder GetMatcher() {
		return matcher;
	}

	internal bool UsesGlobalization() {
		return (tagValue & 8) != 0;
	}

	[SpecialName]
	public override ValueKind4 GetEncoding() {
		return ValueKind4.String;
	}

	[SpecialName]
	public override FormulaValue2 GetValue() {
		return new StringValue2(pattern);
	}

	[SpecialName]
	public override bool IsNotNumeric() {
		// Both numeric predicates need an active matcher whose Label equals a fixed string-table
		// entry; they differ only in gating by IsOpen or Ready.
		return IsOpen() && matcher.IsActive() && StringTable.GetString(-301358173).Equals(matcher.Label());
	}

	[SpecialName]
	public override bool IsNumeric() {
		return Ready() && matcher.IsActive() && StringTable.GetString(-301358173).Equals(matcher.Label());
	}

	[SpecialName]
	public override string[] GetStrings() {
		// Exposes the label only for an inactive matcher in the Ready state; otherwise null.
		if (Ready() && !matcher.IsActive()) {
			return new string[1] { matcher.Label() };
		}

		return null;
	}

	[SpecialName]
	public override string[] GetStringsCopy() {
		if (IsOpen() && !matcher.IsActive()) {
			return new string[1] { matcher.Label() };
		}

		return null;
	}

	/// <summary>
	/// Only strings are matched; any other kind yields IsOpen(), so non-text values pass exactly
	/// when the criterion is open.
	/// </summary>
	public override bool TryMatch(ValueKind5 kind, object value) {
		if (kind == ValueKind5.String) {
			return MatchesText((string)value);
		}

		return IsOpen();
	}

	public override bool IsEqualTo(FormulaValue2 value) {
		if (value.IsString()) {
			return IsBetter(value);
		}

		return IsOpen();
	}

	/// <summary>
	/// The cast assumes a string value; IsEqualTo checks IsString() before calling here.
	/// </summary>
	public override bool IsBetter(FormulaValue2 value) {
		if (Ready()) {
			return matcher.Matches((StringValue2)(object)value);
		}

		if (IsOpen()) {
			return !matcher.Matches((StringValue2)(object)value);
		}

		// In any other state the match count is negated before Accepts, so a count of 3 becomes
		// -3.
		return Accepts(-matcher.CountMatches((StringValue2)(object)value));
	}

	public bool MatchesText(string text) {
		if (Ready()) {
			return matcher.MatchesText(text);
		}

		if (IsOpen()) {
			return !matcher.MatchesText(text);
		}

		// Same three-way shape as IsBetter, but on raw text and using IndexOfName in place of
		// CountMatches.
		return Accepts(-matcher.IndexOfName(text));
	}

	public override int Compare(FormulaValue2 value) {
		return -matcher.CountMatches((StringValue2)(object)value);
	}

	public override int CompareValues(FormulaValue2 first, FormulaValue2 second) {
		return first.CompareTo((object)second);
	}

	/// <summary>
	/// Empty text gives an empty exact matcher. With tag 11 or 14 and option bits 1 or 2 set, the
	/// text is parsed as a wildcard, always case-insensitively. Otherwise the whole text is matched
	/// exactly, culture-aware when settings exist.
	/// </summary>
	private static IQueryBuilder CreateMatcher(byte tag, string text, int options, Aspose.Cells.GlobalizationSettings settings) {
		if (text.Length < 1) {
			if (settings == null) {
				return new NamedValue(StringValue2.Empty);
			}

			return new CultureAwareText(StringValue2.Empty, settings);
		}

		// Only the two low option bits select a wildcard mode: options 5 gives mode 1, while
		// options 4 gives 0 and falls through to an exact matcher.
		if ((options & 3) != 0 && (tag == 11 || tag == 14)) {
			return CreateFromWildcard(text, false, options & 3, settings);
		}

		if (settings == null) {
			return new NamedValue(text);
		}

		return new CultureAwareText(text, settings);
	}

	private static IQueryBuilder CreateMatcher(byte tag, StringValue2 value, int options, Aspose.Cells.GlobalizationSettings settings) {
		if (value.IsEmpty()) {
			if (settings == null) {
				return new NamedValue(StringValue2.Empty);
			}

			return new CultureAwareText(StringValue2.Empty, settings);
		}

		if ((options & 3) != 0 && (tag == 11 || tag == 14)) {
			return CreateFromWildcard(value.GetText(), false, options & 3, settings);
		}

		if (settings == null) {
			return new NamedValue(value);
		}

		return new CultureAwareText(value, settings);
	}

	private static IQueryBuilder CreateExactMatcher(string text, bool caseSensitive, Aspose.Cells.GlobalizationSettings settings) {
		if (settings == null) {
			return new NamedValue(text, caseSensitive);
		}

		return new CultureAwareText(text, caseSensitive, settings);
	}

	internal static bool AppendRegexPattern(string text, StringBuilder builder) {
		return AppendRegexPattern(text.ToCharArray(), builder);
	}

	/// <summary>
	/// Copies chars into builder lazily from segmentStart. A ~ escape is dropped and its following
	/// char kept literal, and each unescaped * or ? becomes regex text. Regex metacharacters get a
	/// backslash only once a wildcard has been seen. Returns whether any unescaped wildcard
	/// occurred; if none did, builder gets the unescaped literal text.
	/// </summary>
	internal static bool AppendRegexPattern(char[] chars, StringBuilder builder) {
		int startLength = builder.Length;
		int segmentStart = 0;
		bool escaped = false;
		bool hasWildcard = false;
		bool hasSpecial = false;
		for (int i = 0; i < chars.Length; i++) {
			switch (chars[i]) {
			// A second ~ flushes the segment including the first ~ and skips itself, so "~~"
			// yields one "~".
			case '~':
				if (escaped) {
					if (segmentStart < i) {
						builder.Append(chars, segmentStart, i - segmentStart);
					}

					escaped = false;
					segmentStart = i + 1;
				} else {
					escaped = true;
				}

				break;
			case '*':
			case '?':
				// Escaped wildcard: drop the tilde and start the next segment at the wildcard so
				// it is copied literally, backslashed if regex mode is already on.
				if (escaped) {
					if (segmentStart < i - 1) {
						builder.Append(chars, segmentStart, i - segmentStart - 1);
					}

					escaped = false;
					segmentStart = i;
					if (hasWildcard) {
						builder.Append('\\');
					} else {
						hasSpecial = true;
					}
				} else {
					// The first unescaped wildcard after a metacharacter restarts the scan from
					// index 0 with builder truncated, so earlier metacharacters get escaped. For
					// "a.b*", the second pass yields "a\.b" followed by the star fragment.
					if (!hasWildcard) {
						hasWildcard = true;
						if (hasSpecial) {
							builder.Length = startLength;
							i = -1;
							segmentStart = 0;
							break;
						}
					}

					if (segmentStart < i) {
						builder.Append(chars, segmentStart, i - segmentStart);
					}

					segmentStart = i + 1;
					if (chars[i] == '*') {
						// '*' appends a fixed string-table fragment; '?' appends a regex dot.
						builder.Append(StringTable.GetString(-301395503));
					} else {
						builder.Append('.');
					}
				}

				break;
			case '$':
			case '(':
			case ')':
			case '+':
			case '.':
			case '[':
			case '\\':
			case ']':
			case '^':
			case '{':
			case '|':
			case '}':
				if (escaped) {
					if (segmentStart < i - 1) {
						builder.Append(chars, segmentStart, i - segmentStart - 1);
					}

					escaped = false;
					if (hasWildcard) {
						builder.Append('\\');
					} else {
						hasSpecial = true;
					}

					segmentStart = i;
				} else if (hasWildcard) {
					if (segmentStart < i) {
						builder.Append(chars, segmentStart, i - segmentStart);
					}

					builder.Append('\\');
					segmentStart = i;
				} else {
					hasSpecial = true;
				}

				break;
			default:
				// A tilde before an ordinary char is simply dropped.
				if (escaped) {
					if (segmentStart < i - 1) {
						builder.Append(chars, segmentStart, i - segmentStart - 1);
					}

					escaped = false;
					segmentStart = i;
				}

				break;
			}
		}

		// A trailing lone tilde is omitted from the output.
		if (escaped) {
			if (segmentStart < chars.Length - 1) {
				builder.Append(chars, segmentStart, chars.Length - segmentStart - 1);
			}
		} else if (segmentStart < chars.Length) {
			builder.Append(chars, segmentStart, chars.Length - segmentStart);
		}

		return hasWildcard;
	}

	/// <summary>
	/// The first pass decides whether any unescaped * or ? exists. The second pass rewrites
	/// chars[start..end) in place. It collapses runs of unescaped * into one and uppercases
	/// ordinary chars when case-insensitive. Escapes stay as "~x" in wildcard mode but become bare
	/// literals otherwise. Returns the new length, positive for wildcard results and negated for
	/// literals; 0 means the literal is empty.
	/// </summary>
	internal static int NormalizeWildcard(char[] chars, int start, int end, bool caseSensitive) {
		bool escaped = false;
		bool hasWildcard = false;
		for (int j = start; j < end; j++) {
			char current = chars[j];
			if (current == '~') {
				escaped = !escaped;
				continue;
			}

			if (current == '*' || current == '?') {
				if (escaped) {
					escaped = false;
					continue;
				}

				hasWildcard = true;
				break;
			}

			if (escaped) {
				escaped = false;
			}
		}

		escaped = false;
		int position = start;
		bool pendingStar = false;
		for (int k = start; k < end; k++) {
			char current = chars[k];
			if (current == '~') {
				// "~~" stays "~~" in wildcard mode but becomes "~" as a literal.
				if (escaped) {
					if (hasWildcard) {
						chars[position++] = '~';
					}

					chars[position++] = current;
					escaped = false;
				} else {
					if (pendingStar) {
						chars[position++] = '*';
						pendingStar = false;
					}

					escaped = true;
				}
			} else if (current == '*') {
				if (escaped) {
					if (hasWildcard) {
						chars[position++] = '~';
					}

					chars[position++] = current;
					escaped = false;
				} else {
					// Deferring the star makes "a**b" compact to "a*b"; pending stars are flushed
					// before the next other char or at the end.
					pendingStar = true;
				}
			} else if (current == '?') {
				if (escaped) {
					if (hasWildcard) {
						chars[position++] = '~';
					}

					escaped = false;
				} else if (pendingStar) {
					chars[position++] = '*';
					pendingStar = false;
				}

				chars[position++] = current;
			} else {
				if (pendingStar) {
					chars[position++] = '*';
					pendingStar = false;
				}

				chars[position++] = (caseSensitive ? current : char.ToUpper(current));
				escaped = false;
			}
		}

		if (pendingStar) {
			chars[position++] = '*';
		}

		if (hasWildcard) {
			return position - start;
		}

		return start - position;
	}

	/// <summary>
	/// mode is options &amp; 3 from CreateMatcher, so 1, 2 or 3 there.
	/// </summary>
	internal static IQueryBuilder CreateFromWildcard(string text, bool caseSensitive, int mode, Aspose.Cells.GlobalizationSettings settings) {
		int index = text.IndexOf('~');
		if (index > -1) {
			// In mode 1, tilde text without * or ? goes to an exact matcher with its tildes left
			// in place.
			if (mode == 1 && text.IndexOf('*') < 0 && text.IndexOf('?') < 0) {
				return CreateExactMatcher(text, caseSensitive, settings);
			}

			char[] buffer = text.ToCharArray();
			// For "a~*b", case-insensitive, there is no unescaped wildcard, so length is -3 and
			// the exact text becomes "A*B".
			int length = NormalizeWildcard(buffer, 0, buffer.Length, caseSensitive);
			if (length > 0) {
				if (length < buffer.Length) {
					char[] trimmed = new char[length];
					Array.Copy(buffer, 0, trimmed, 0, length);
					return new WildcardMatcher(trimmed, caseSensitive, false);
				}

				return new WildcardMatcher(buffer, caseSensitive, false);
			}

			// Zero means normalization left nothing, as for "~" in mode 2 or 3.
			if (length == 0) {
				return new FixedLengthPattern(0);
			}

			return CreateExactMatcher(new string(buffer, 0, -length), caseSensitive, settings);
		}

		// No tilde: text without * or ? is exact, and ?-only text goes to a wildcard matcher
		// unchanged.
		index = text.IndexOf('*');
		if (index < 0) {
			index = text.IndexOf('?');
			if (index < 0) {
				return CreateExactMatcher(text, caseSensitive, settings);
			}

			return new WildcardMatcher(text.ToCharArray(), caseSensitive, true);
		}

		int end = text.Length;
		// A leading star: text made only of stars matches everything via FlagExpression(true).
		if (index == 0) {
			if (end == 1) {
				return new FlagExpression(true);
			}

			index = 1;
			while (text[index] == '*') {
				index++;
				if (index == end) {
					return new FlagExpression(true);
				}
			}

			// Walks end back past trailing stars to the last non-star char, which must exist
			// because index already found one.
			end--;
			bool trailingStar;
			if (text[end] == '*') {
				trailingStar = true;
				end--;
				while (text[end] == '*') {
					end--;
				}
			} else {
				trailingStar = false;
			}

			// end becomes the count of chars strictly between the first and last non-star chars.
			// For "**ab*c*", index=3 and end=2, the interior being "b*".
			index++;
			end -= index;
			if (end > 0 && text.IndexOf('*', index, end) > -1) {
				// The span starts one char before the core, so exactly one leading star is kept,
				// plus one trailing star if present: "**ab*c*" yields "*ab*c*".
				if (end < 2 || text.IndexOf(StringTable.GetString(-301451801), index, end) < 0) {
					return new WildcardMatcher(text.ToCharArray(index - 2, end + (trailingStar ? 4 : 3)), caseSensitive, true);
				}

				return CreateCompactMatcher(text, index - 2, end + (trailingStar ? 4 : 3), caseSensitive);
			}

			// No star inside: index and end now give the core, e.g. "abc" from "*abc*", which goes
			// to ContainsMatcher; "*abc" goes to StringFilter.
			index--;
			end += 2;
			if (text.IndexOf('?', index, end) > -1) {
				return new WildcardMatcher(text.ToCharArray(index - 1, end + (trailingStar ? 2 : 1)), caseSensitive, true);
			}

			if (trailingStar) {
				return new ContainsMatcher(text.Substring(index, end), caseSensitive, settings);
			}

			return new StringFilter(text.Substring(index, end), caseSensitive, settings);
		}

		// No leading star: end moves to the first star of any trailing star run, or stays at the
		// last char.
		end--;
		if (text[end] == '*') {
			end--;
			while (text[end] == '*') {
				end--;
			}

			end++;
		}

		// If the first star begins the trailing run, "a?c*" keeps the wildcard form and "abc*"
		// becomes a starts-with match on "abc".
		if (index == end && text.IndexOf('?', 0, end) > -1) {
			return new WildcardMatcher(text.ToCharArray(0, end + 1), caseSensitive, true);
		}

		if (index == end) {
			return new StartsWithMatcher(text.Substring(0, end), caseSensitive, settings);
		}

		// Interior spans longer than two chars that contain the string-table sequence are
		// compacted; others are passed as one slice that keeps a single trailing star.
		if (end - index > 2 && text.IndexOf(StringTable.GetString(-301451801), index + 1, end - index - 1) > -1) {
			return CreateCompactMatcher(text, 0, end + 1, caseSensitive);
		}

		return new WildcardMatcher(text.ToCharArray(0, end + 1), caseSensitive, true);
	}

	/// <summary>
	/// Collapses star runs and uppercases when case-insensitive. The third argument is false here,
	/// as for normalized buffers, and true where raw slices of text are passed.
	/// </summary>
	private static WildcardMatcher CreateCompactMatcher(string text, int start, int length, bool caseSensitive) {
		char[] buffer = text.ToCharArray(start, length);
		int position = 0;
		bool pendingStar = false;
		for (int j = 0; j < buffer.Length; j++) {
			if (buffer[j] == '*') {
				pendingStar = true;
				continue;
			}

			if (pendingStar) {
				buffer[position++] = '*';
				pendingStar = false;
			}

			buffer[position++] = (caseSensitive ? buffer[j] : char.ToUpper(buffer[j]));
		}

		if (pendingStar) {
			buffer[position++] = '*';
		}

		char[] result = new char[position];
		Array.Copy(buffer, 0, result, 0, position);
		return new WildcardMatcher(result, caseSensitive, false);
	}
}
