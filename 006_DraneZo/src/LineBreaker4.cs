/*
 * Lays out one line of inline content by buffering characters, words and spacers and committing
 * them as children once the next break point is known. Uncommitted nodes sit in pending with their
 * total in pendingWidth, while a run of whitespace waits in pendingSpace; FlushPending and the
 * commit steps inside WrapText move both into the children and into usedWidth. WrapText walks a
 * character range with a small state value and returns where the next line should resume. SetStyle
 * must run before any text is added, since every width reads style.retryCount, and WrapText also
 * reads options when a line overflows. TabLeader entries are placeholders that Resolve later swaps
 * for dot leaders, a glyph or blank space.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed partial class LineBreaker4 : LayoutNode6
{
	public bool isFlagged;

	public int maxWidth;

	private float lineHeight;

	private SessionOptions initialOptions;

	/// <summary>
	/// Width of the word left open at the end of WrapText ranges, summed across ranges until a
	/// following space commits the word and resets it to zero.
	/// </summary>
	public int carryWidth;

	public int trailingSpace;

	/// <summary>
	/// Width of children already committed to the line; pending items and pendingSpace are counted
	/// only after a commit step adds them.
	/// </summary>
	private int usedWidth;

	private float spaceWidth;

	public int slack;

	public bool hasHardBreak;

	private TokenInfo2 options;

	public int lineWidth;

	public int baseHeight;

	public int minWidth;

	/// <summary>
	/// Nodes buffered for this line but not yet children; replaced by a fresh list after each
	/// commit, and set to null once a following line's constructor has taken them over.
	/// </summary>
	private ArrayList pending;

	private int pendingWidth;

	private int margin;

	/// <summary>
	/// 0 before any content, 1 after whitespace, 2 inside a word of characters up to U+007F, 3
	/// inside a word holding a wider character.
	/// </summary>
	private int state;

	public bool applyEmphasis;

	public bool applyBackground;

	public bool applyColor;

	private float fontSize;

	/// <summary>
	/// Width of the whitespace run waiting to be committed as one spacer before the next word.
	/// </summary>
	private int pendingSpace;

	public int trailingIndent;

	private int column;

	private int tabStop;

	private int wrapMode;

	private int overflowMode;

	private SessionOptions style;

	/// <summary>
	/// Sizes are derived from baseSize: with baseSize 12 the line gets minWidth 24, maxWidth 24,
	/// margin 3 and slack width - 24. Spacing is the extent minus both indents.
	/// </summary>
	public LineBreaker4(SessionOptions initial, int width, int height, int extent, int indent, int trailing, LineBreaker4 previous)
		: base(extent, width)
	{
		usedWidth = 0;
		carryWidth = 0;
		state = 0;
		pendingSpace = 0;
		pending = new ArrayList();
		pendingWidth = 0;
		applyColor = false;
		applyBackground = false;
		applyEmphasis = false;
		isFlagged = false;
		hasHardBreak = false;
		initialOptions = initial;
		lineWidth = width;
		baseHeight = initial.baseSize;
		minWidth = initial.baseSize * 2;
		margin = initial.baseSize / 4;
		Spacing = extent - indent - trailing;
		maxWidth = minWidth;
		slack = lineWidth - maxWidth;
		trailingIndent = indent;
		trailingSpace = trailing;
		if (previous != null)
		{
			// Only spacers before the first other item are dropped, and only if hidden, with their
			// Level taken off pendingWidth; once a visible spacer or any other node is seen,
			// everything after it is kept in order.
			bool leading = true;
			pendingWidth = previous.pendingWidth;
			for (int i = 0; i < previous.pending.Count; i++)
			{
				object item = previous.pending[i];
				if (leading)
				{
					RenderFlags3 spacer = item as RenderFlags3;
					if (spacer != null)
					{
						if (spacer.IsHidden())
						{
							pendingWidth -= spacer.Level();
						}
						else
						{
							leading = false;
							pending.Add(item);
						}
					}
					else
					{
						leading = false;
						pending.Add(item);
					}
				}
				else
				{
					pending.Add(item);
				}
			}
			// The previous line gives up its buffer so no node belongs to two lines; it must not
			// receive more text afterwards, since its pending is null.
			previous.pendingWidth = 0;
			previous.pending = null;
		}
	}

	/// <summary>
	/// Every character is charged style.retryCount; if that exceeds GetAvailableWidth the method
	/// returns 1 and adds nothing, otherwise 0. In wrap mode 120 a space is dropped; otherwise the
	/// character becomes a shape in pending, a space setting pendingSpace and state 1 while any
	/// other character adds to pendingWidth and sets state 2.
	/// </summary>
	public int AddCharacter(char ch, ItemTrack track, bool hovered)
	{
		LabeledShape shape = null;
		int available = GetAvailableWidth();
		int width = style.retryCount;
		if (width > available)
		{
			return 1;
		}
		if (!ch.Equals(' ') || wrapMode != 120)
		{
			string text = new string(new char[1] { ch });
			shape = new LabeledShape(style, fontSize, spaceWidth, lineHeight, text, width);
			shape.SetLevel(margin);
			shape.SetHovered(hovered);
			pending.Add(shape);
			if (ch.Equals(' '))
			{
				pendingSpace = width;
				state = 1;
			}
			else
			{
				pendingWidth += width;
				state = 2;
			}
		}
		return 0;
	}

	/// <summary>
	/// Flushing first keeps buffered text ahead of the item in child order and in usedWidth, so the
	/// x position reported to track equals usedWidth before the item's own width is added.
	/// </summary>
	public void AddInlineItem(LayoutItem4 item, ItemTrack track)
	{
		FlushPending();
		AddChild(item);
		if (track != null)
		{
			ItemArgs args = new ItemArgs(usedWidth, 0, item.GetInitialX(), item.GetExtent());
			track.AddItem(args, this, item);
		}
		state = 2;
		usedWidth += item.GetInitialX();
	}

	/// <summary>
	/// Commits the spacer directly, bypassing pending, so it lands after committed children but
	/// ahead of anything still buffered.
	/// </summary>
	public void AddSpacer(RenderFlags3 spacer, int width)
	{
		AddChild(spacer);
		usedWidth += width;
	}

	/// <summary>
	/// The tab is added only when origin ≤ width ≤ limit and width fits in GetAvailableWidth;
	/// otherwise the call does nothing. Flushing first makes GetUsedWidth, passed as the leader's
	/// available value, cover all text before the tab plus trailingIndent.
	/// </summary>
	public void AddTab(int kind, int origin, int width, int limit, int innerWidth, int outerWidth, int leaderSpacing, int alignCode)
	{
		if (origin <= width && width <= limit && width <= GetAvailableWidth())
		{
			FlushPending();
			Children.Add(new TabLeader(this, kind, origin, width, limit, innerWidth, outerWidth, leaderSpacing, alignCode, Layout, fontSize, spaceWidth, lineHeight, margin, GetUsedWidth()));
			usedWidth += width;
		}
	}

	/// <summary>
	/// Buffers the text as one shape charged three units whatever its length, marks hasHardBreak
	/// and returns -1, the same value WrapText gives for a fully consumed range.
	/// </summary>
	public int AddEllipsis(string text, ItemTrack track)
	{
		int width = 3 * style.retryCount;
		LabeledShape2 ellipsis = new LabeledShape2(style, fontSize, spaceWidth, lineHeight, text, width);
		ellipsis.SetLevel(margin);
		pending.Add(ellipsis);
		pendingWidth += width;
		state = 2;
		hasHardBreak = true;
		return -1;
	}

	/// <summary>
	/// Commits in a fixed order: any pending whitespace as one spacer, then buffered nodes as they
	/// were added; their widths move into usedWidth and the buffers reset. Every pending node must
	/// be a LinkedNode or the cast throws.
	/// </summary>
	public void FlushPending()
	{
		if (pendingSpace > 0)
		{
			AddChild(new RenderFlags3(pendingSpace));
			usedWidth += pendingSpace;
			pendingSpace = 0;
		}
		for (int i = 0; i < pending.Count; i++)
		{
			LinkedNode node = (LinkedNode)pending[i];
			AddChild(node);
		}
		usedWidth += pendingWidth;
		pendingWidth = 0;
		pending = new ArrayList();
	}

	/// <summary>
	/// Consumes chars from start up to end and returns -1 when the whole range fits or start is -1,
	/// index + 1 after a line separator U+2028 (or '\n' in mode 36), or the index where the next
	/// line should begin when overflowMode is 126 and the line is full. A word is tracked by
	/// wordStart, wordLength and wordWidth and written through AppendWord when whitespace ends it;
	/// a word still open at the end is passed on through carryWidth.
	/// </summary>
	public int WrapText(char[] chars, int start, int end, ItemTrack track, ReadFlags flags)
	{
		if (start != -1)
		{
			int wordStart = start;
			int wordWidth = 0;
			int wordLength = 0;
			int unit = style.retryCount;
			bool isWord = false;
			bool isWide = false;
			for (int index = start; index < end; index++)
			{
				int charWidth;
				char ch = chars[index];
				if (!IsSpace(ch) && ch != '\n' && ch != '\r' && ch != '\t' && ch != '\u2028')
				{
					charWidth = style.retryCount;
					isWord = true;
					isWide = ch > '\u007f';
					// A non-positive width falls back to one unit, except for U+200B and U+FEFF,
					// which keep it.
					if (charWidth <= 0 && ch != '\u200b' && ch != '\ufeff')
					{
						charWidth = unit;
					}
				}
				else
				{
					// Newline, carriage return and tab cost one unit; the other whitespace
					// characters cost style.retryCount.
					charWidth = ((ch == '\n' || ch == '\r' || ch == '\t') ? unit : style.retryCount);
					isWord = false;
					isWide = false;
				}
				if (!isWord)
				{
					// Inside a whitespace run, mode 36 adds each space to pendingSpace and each
					// tab as eight units; a line separator commits that space with all three flags
					// copied unconditionally and ends the line.
					if (state == 1)
					{
						if (wrapMode == 36 && IsSpace(ch))
						{
							pendingSpace += style.retryCount;
						}
						else if (ch == '\u2028' || (wrapMode == 36 && ch == '\n'))
						{
							if (pendingSpace > 0)
							{
								RenderFlags3 spacer = new RenderFlags3(pendingSpace);
								spacer.SetVisible(flags.GetIsSystem());
								spacer.SetStrict(flags.GetIsHidden());
								spacer.SetLocked(flags.GetIsReadOnly());
								AddChild(spacer);
								usedWidth += pendingSpace;
								pendingSpace = 0;
							}
							return index + 1;
						}
						else if (wrapMode == 36 && ch == '\t')
						{
							pendingSpace += 8 * unit;
						}
					}
					else if (state == 2 || state == 3)
					{
						if (pendingSpace > 0)
						{
							RenderFlags3 spacer2 = new RenderFlags3(pendingSpace);
							if (applyColor)
							{
								spacer2.SetVisible(flags.GetIsSystem());
							}
							if (applyBackground)
							{
								spacer2.SetStrict(flags.GetIsHidden());
							}
							if (applyEmphasis)
							{
								spacer2.SetLocked(flags.GetIsReadOnly());
							}
							AddChild(spacer2);
							usedWidth += pendingSpace;
							pendingSpace = 0;
						}
						for (int l = 0; l < pending.Count; l++)
						{
							LayoutItem4 item = pending[l] as LayoutItem4;
							if (item != null && track != null)
							{
								ItemArgs args = new ItemArgs(usedWidth, 0, item.GetInitialX(), Layout.baseSize);
								track.AddItem(args, this, item);
							}
							AddChild((LinkedNode)pending[l]);
						}
						usedWidth += pendingWidth;
						pendingWidth = 0;
						pending = new ArrayList();
						if (wordLength > 0)
						{
							AppendWord(new string(chars).Substring(wordStart, wordLength), track, usedWidth, 0, flags, false);
							usedWidth += wordWidth;
							wordWidth = 0;
						}
						state = 1;
						carryWidth = 0;
						// After a word, one unit of space is pending by default. In mode 36 a tab
						// replaces it with eight units.
						pendingSpace = style.retryCount;
						if (ch == '\u2028' || (wrapMode == 36 && ch == '\n'))
						{
							return index + 1;
						}
						if (wrapMode == 36 && ch == '\t')
						{
							pendingSpace = 8 * unit;
						}
					}
					else if (wrapMode == 36)
					{
						if (IsSpace(ch))
						{
							state = 1;
							pendingSpace = style.retryCount;
						}
						else if (ch == '\n')
						{
							RenderFlags3 spacer3 = new RenderFlags3(pendingSpace);
							AddChild(spacer3);
							return index + 1;
						}
						else if (ch == '\t')
						{
							state = 1;
							pendingSpace = 8 * unit;
						}
					}
					else
					{
						// Outside mode 36, leading whitespace is skipped by moving the word start
						// past it.
						wordStart++;
					}
					continue;
				}
				int nextState = ((!isWide) ? 2 : 3);
				if (state == 1)
				{
					wordWidth = charWidth;
					// If the first character after a space already overflows the line in mode 126,
					// the break falls before this word so it starts the next line.
					if (usedWidth + pendingSpace + wordWidth > GetInitialX() && overflowMode == 126)
					{
						return index;
					}
					state = nextState;
					wordStart = index;
					wordLength = 1;
				}
				else if (state == 2 || state == 3)
				{
					// In preformatted sources, unless both the previous and current characters are
					// narrow, the word so far is committed and a new one starts here, so each wide
					// character becomes a separate piece that can move to the next line.
					if ((state != 2 || nextState != 2) && IsPreformatted())
					{
						RenderFlags3 spacer4 = new RenderFlags3(pendingSpace);
						if (applyColor)
						{
							spacer4.SetVisible(flags.GetIsSystem());
						}
						if (applyBackground)
						{
							spacer4.SetStrict(flags.GetIsHidden());
						}
						if (applyEmphasis)
						{
							spacer4.SetLocked(flags.GetIsReadOnly());
						}
						AddChild(spacer4);
						usedWidth += pendingSpace;
						pendingSpace = 0;
						for (int m = 0; m < pending.Count; m++)
						{
							LayoutItem4 item2 = pending[m] as LayoutItem4;
							if (item2 != null && track != null)
							{
								ItemArgs args2 = new ItemArgs(usedWidth, 0, item2.GetInitialX(), Layout.baseSize);
								track.AddItem(args2, this, item2);
							}
							AddChild((LinkedNode)pending[m]);
						}
						usedWidth += pendingWidth;
						pendingWidth = 0;
						pending = new ArrayList();
						if (wordLength > 0)
						{
							AppendWord(new string(chars).Substring(wordStart, wordLength), track, usedWidth, 0, flags, false);
							usedWidth += wordWidth;
						}
						pendingSpace = 0;
						wordStart = index;
						wordLength = 1;
						wordWidth = charWidth;
					}
					else
					{
						wordLength++;
						wordWidth += charWidth;
					}
					state = nextState;
				}
				else
				{
					state = nextState;
					wordStart = index;
					wordLength = 1;
					wordWidth = charWidth;
				}
				// Keep going while committed, pending and current word widths fit GetInitialX, or
				// always when overflowMode is not 126. Example: GetInitialX 100, usedWidth 80,
				// pendingSpace 5 and a 10-unit word give 95 and fit; one more 10-unit character
				// makes 105 and breaks.
				if (usedWidth + pendingSpace + pendingWidth + wordWidth <= GetInitialX() || overflowMode != 126)
				{
					continue;
				}
				// When options.Line is 120 the break position comes from BreakAtHyphen.
				if (options.Line == 120)
				{
					int breakIndex = BreakAtHyphen(chars, index, wordStart, GetInitialX() - (usedWidth + pendingSpace + pendingWidth), usedWidth + pendingSpace + carryWidth, track, flags);
					// If the break falls at the start of the only word on an empty line, all but
					// the overflowing character are placed on this line and the break moves to
					// index, so this line keeps the part that fits.
					if (breakIndex == wordStart && wordStart == start && usedWidth == 0)
					{
						AppendWord(new string(chars).Substring(wordStart, wordLength - 1), track, carryWidth, pendingSpace, flags, false);
						usedWidth += wordWidth - charWidth;
						wordWidth = 0;
						breakIndex = index;
					}
					return breakIndex;
				}
				// A word that began the range moves to the next line only if this line already
				// holds content; on an empty line it keeps growing past the width instead.
				if (wordStart == start)
				{
					if (usedWidth > 0)
					{
						return wordStart;
					}
					continue;
				}
				return wordStart;
			}
			// The range ended inside a word: the waiting space becomes a hidden spacer in pending,
			// which a following line's constructor discards if it is leading, and the word is
			// written with its last argument true while carryWidth records its width.
			if (state == 2 || state == 3)
			{
				if (pendingSpace > 0)
				{
					RenderFlags3 trailing = new RenderFlags3(pendingSpace);
					trailing.SetHidden(true);
					if (applyColor)
					{
						trailing.SetVisible(flags.GetIsSystem());
					}
					if (applyBackground)
					{
						trailing.SetStrict(flags.GetIsHidden());
					}
					if (applyEmphasis)
					{
						trailing.SetLocked(flags.GetIsReadOnly());
					}
					pending.Add(trailing);
					pendingWidth += pendingSpace;
					pendingSpace = 0;
				}
				AppendWord(new string(chars).Substring(wordStart, wordLength), track, usedWidth + pendingWidth, pendingSpace, flags, true);
				carryWidth += wordWidth;
				wordWidth = 0;
			}
		}
		return -1;
	}

	public void SetColumn(int column)
	{
		this.column = column;
	}

	/// <summary>
	/// True only when options has a non-empty Source that, lower-cased, equals one of four fixed
	/// strings from StringDecoder2.
	/// </summary>
	private bool IsPreformatted()
	{
		bool result = false;
		if (options != null && options.Source != null && UtilityHelpers.HasLength(options.Source))
		{
			string source = options.Source.ToLower();
			if (string.Equals(StringDecoder2.GetString(1580644745), source) || string.Equals(StringDecoder2.GetString(1580631316), source) || string.Equals(StringDecoder2.GetString(1580631052), source) || string.Equals(StringDecoder2.GetString(1580630745), source))
			{
				return true;
			}
		}
		return result;
	}

	public void SetMetrics(float fontSize, float spaceWidth, float lineHeight)
	{
		this.fontSize = fontSize;
		this.spaceWidth = spaceWidth;
		this.lineHeight = lineHeight;
	}

	public void SetStyle(SessionOptions style)
	{
		this.style = style;
	}

	public void SetOptions(TokenInfo2 options)
	{
		this.options = options;
	}

	public void SetTabStop(int tabStop)
	{
		this.tabStop = tabStop;
	}

	public void SetWrapMode(int mode)
	{
		wrapMode = mode;
	}

	public void SetOverflowMode(int mode)
	{
		overflowMode = mode;
	}

	/// <summary>
	/// Returns start at once when Source matches a fixed string ignoring case. Otherwise one unit
	/// is reserved from available, an opening quote is kept as prefix and the letters after it are
	/// read; if they fit and are followed by '-' or '/', the letters after the separator are read
	/// too and their width taken off available. The value returned is start.
	/// </summary>
	public int BreakAtHyphen(char[] chars, int index, int start, int available, int offset, ItemTrack track, ReadFlags flags)
	{
		if (string.Equals(options.Source, StringDecoder2.GetString(1580699529), StringComparison.CurrentCultureIgnoreCase))
		{
			return start;
		}
		StringBuilder prefix = new StringBuilder();
		int unit = style.retryCount;
		available -= unit;
		string text;
		if (chars[start] == '"' || chars[start] == '\'')
		{
			prefix.Append(chars[start]);
			text = ReadLetters(chars, start + 1);
		}
		else
		{
			text = ReadLetters(chars, start);
		}
		if (text.Length * style.retryCount < available && start + prefix.Length + text.Length < chars.Length)
		{
			char separator = chars[start + prefix.Length + text.Length];
			if (separator == '-' || separator == '/')
			{
				StringBuilder word = new StringBuilder(text);
				word.Append(separator);
				text = ReadLetters(chars, start + prefix.Length + text.Length + 1);
				available -= style.retryCount * text.Length + style.retryCount;
			}
		}
		return start;
	}

	/// <summary>
	/// Example: usedWidth 40, pendingSpace 5, trailingIndent 8 and pendingWidth 10 give 63.
	/// </summary>
	private int GetUsedWidth()
	{
		return usedWidth + pendingSpace + trailingIndent + pendingWidth;
	}

	public int GetTrailingSpace()
	{
		return trailingSpace;
	}

	public override int GetSpanLength()
	{
		return maxWidth;
	}

	/// <summary>
	/// Collects consecutive letters from start; for "well-known" at 0 it returns "well", and it
	/// returns an empty string when start is at the end or on a non-letter. The buffer is sized to
	/// the whole array so any run fits.
	/// </summary>
	private static string ReadLetters(char[] chars, int start)
	{
		bool done = false;
		int count = 0;
		char[] letters = new char[chars.Length];
		while (!done && start + count < chars.Length)
		{
			char ch = chars[start + count];
			if (char.IsLetter(ch))
			{
				letters[count] = ch;
				count++;
			}
			else
			{
				done = true;
			}
		}
		string text = new string(letters);
		return text.Substring(0, count);
	}

	/// <summary>
	/// Rebuilds plain text from children: each LabeledShape contributes its label, each spacer a
	/// single space whatever its width, and other children nothing.
	/// </summary>
	public string GetText()
	{
		StringBuilder stringBuilder = new StringBuilder(120);
		for (int i = 0; i < Children.Count; i++)
		{
			object child = Children[i];
			LabeledShape shape = null;
			RenderFlags3 spacer = null;
			shape = child as LabeledShape;
			if (shape == null)
			{
				spacer = child as RenderFlags3;
			}
			if (shape != null)
			{
				stringBuilder.Append(shape.GetLabel());
			}
			else if (spacer != null)
			{
				stringBuilder.Append(' ');
			}
		}
		return stringBuilder.ToString();
	}

	public int GetMargin()
	{
		return margin;
	}

	/// <summary>
	/// The indent cancels the one inside GetUsedWidth, so with GetInitialX 100 and the numbers
	/// above the result is 100 + 8 - 63 = 45.
	/// </summary>
	public int GetAvailableWidth()
	{
		return GetInitialX() + trailingIndent - GetUsedWidth();
	}

	public int GetIndentWidth()
	{
		return trailingIndent;
	}

	public bool IsEmpty2()
	{
		return pending.Count <= 0 && Children.Count <= 0;
	}

	/// <summary>
	/// Matches the ordinary space, U+2000 to U+200A and the zero-width space U+200B; tabs, line
	/// breaks and no-break spaces are not included.
	/// </summary>
	private static bool IsSpace(char ch)
	{
		return ch switch
		{
			' ' => true, 
			'\u2000' => true, 
			'\u2001' => true, 
			'\u2002' => true, 
			'\u2003' => true, 
			'\u2004' => true, 
			'\u2005' => true, 
			'\u2006' => true, 
			'\u2007' => true, 
			'\u2008' => true, 
			'\u2009' => true, 
			'\u200a' => true, 
			'\u200b' => true, 
			_ => false, 
		};
	}

	public void NotifyLayout(ItemTrack track)
	{
	}

	/// <summary>
	/// Visits only LayoutItem4 children: reapplies the line margin to each shape, widens maxWidth
	/// to the largest span, and shifts items with index 108 up and 109 down by two thirds of
	/// baseSize; with margin 3 and baseSize 12 they get levels 11 and -5.
	/// </summary>
	public void AdjustMargins()
	{
		LayoutItem4 item = null;
		int widest = maxWidth;
		for (int i = 0; i < Children.Count; i++)
		{
			item = Children[i] as LayoutItem4;
			if (item == null)
			{
				continue;
			}
			LabeledShape shape = Children[i] as LabeledShape;
			if (shape != null)
			{
				shape.SetLevel(margin);
			}
			if (item.GetSpanLength() > widest)
			{
				widest = item.GetSpanLength();
			}
			switch (item.GetIndex())
			{
			case 108:
			{
				int size = Layout.baseSize;
				item.SetLevel(Convert.ToInt32((double)margin + 2.0 * (double)(float)size / 3.0));
				break;
			}
			case 109:
			{
				int size = Layout.baseSize;
				item.SetLevel(Convert.ToInt32((double)margin - 2.0 * (double)(float)size / 3.0));
				break;
			}
			}
		}
		maxWidth = widest;
	}

	/// <summary>
	/// Placeholder child recorded by AddTab with everything needed to draw the tab later; available
	/// is the line width used before the tab.
	/// </summary>
	internal sealed class TabLeader
	{
		public float lineHeight;

		public SessionOptions style;

		public float spaceWidth;

		public int alignCode;

		public int limit;

		public int origin;

		public int width;

		public int kind;

		public int leaderSpacing;

		public int margin;

		public int available;

		public float fontSize;

		public int innerWidth;

		public int outerWidth;

		private LineBreaker4 owner;

		public TabLeader(LineBreaker4 owner, int kind, int origin, int width, int limit, int innerWidth, int outerWidth, int leaderSpacing, int alignCode, SessionOptions style, float fontSize, float spaceWidth, float lineHeight, int margin, int available)
		{
			this.owner = owner;
			this.kind = kind;
			this.origin = origin;
			this.width = width;
			this.limit = limit;
			this.innerWidth = innerWidth;
			this.outerWidth = outerWidth;
			this.leaderSpacing = leaderSpacing;
			this.alignCode = alignCode;
			this.style = style;
			this.fontSize = fontSize;
			this.spaceWidth = spaceWidth;
			this.lineHeight = lineHeight;
			this.margin = margin;
			this.available = available;
		}

		/// <summary>
		/// Removes itself from the owner's children and inserts replacements at the same position,
		/// advancing index so they keep their order. Kind 26 draws dot leaders, 100 one glyph of
		/// the tab width and 105 blank space; any other kind leaves nothing behind.
		/// </summary>
		public void Resolve()
		{
			char leader = '.';
			int unit = style.retryCount;
			int index = owner.Children.IndexOf(this);
			owner.Children.Remove(this);
			switch (kind)
			{
			case 26:
			{
				// Spacing narrower than a dot means dots are packed with no gaps; a unit of 0
				// becomes 100 so the divisions below stay defined.
				if (leaderSpacing < unit)
				{
					leaderSpacing = 0;
				}
				if (leaderSpacing == 0)
				{
					if (unit == 0)
					{
						unit = 100;
					}
					// Alignment 87 first pads up to the next multiple of unit: available 45 and
					// unit 10 give 5 steps and a pad of 5, so width 95 shrinks to 90 for nine
					// dots.
					if (alignCode == 87)
					{
						int steps = Convert.ToInt32(Math.Ceiling((double)available / (double)unit));
						int pad = unit * steps - available;
						if (pad > 0)
						{
							owner.Children.Insert(index, new RenderFlags3(pad, false));
							index++;
							width -= pad;
						}
					}
					// width / unit is integer division, so a partial dot is dropped and its width
					// goes to the rest spacer.
					int count = Convert.ToInt32(Math.Floor((double)(width / unit)));
					char[] dots = new char[count];
					for (int j = 0; j < count; j++)
					{
						dots[j] = leader;
					}
					string text = new string(dots);
					int textWidth = text.Length * style.retryCount;
					LabeledShape shape = new LabeledShape(style, fontSize, spaceWidth, lineHeight, text, textWidth);
					shape.SetLevel(margin);
					owner.Children.Insert(index, shape);
					int rest = width - textWidth;
					if (rest != 0)
					{
						owner.Children.Insert(index + 1, new RenderFlags3(rest, false));
					}
				}
				else
				{
					if (alignCode == 87)
					{
						int steps2 = Convert.ToInt32(Math.Ceiling((double)available / (double)leaderSpacing));
						int pad2 = leaderSpacing * steps2 - available;
						if (pad2 > 0)
						{
							owner.Children.Insert(index, new RenderFlags3(pad2, false));
							index++;
							width -= pad2;
						}
					}
					// Each step inserts a one-unit dot and a gap of leaderSpacing - unit; with
					// width 100, spacing 30 and unit 10 that is three dots, three 20-unit gaps and
					// a final 10-unit spacer.
					int count2 = Convert.ToInt32(Math.Floor((double)width / (double)leaderSpacing));
					for (int k = 0; k < count2; k++)
					{
						RenderFlags3 gap = new RenderFlags3(leaderSpacing - unit, false);
						string text2 = new string(new char[1] { leader });
						LabeledShape shape2 = new LabeledShape(style, fontSize, spaceWidth, lineHeight, text2, unit);
						shape2.SetLevel(margin);
						owner.Children.Insert(index, shape2);
						index++;
						owner.Children.Insert(index, gap);
						index++;
					}
					owner.Children.Insert(index, new RenderFlags3(width - count2 * leaderSpacing));
					index++;
				}
				break;
			}
			case 100:
			{
				GlyphMetrics3 glyph = new GlyphMetrics3(style, fontSize, spaceWidth, lineHeight, string.Empty, width, kind, outerWidth, innerWidth);
				glyph.SetLevel(margin);
				owner.Children.Insert(index, glyph);
				break;
			}
			case 105:
			{
				RenderFlags3 spacer = new RenderFlags3(width, false);
				owner.Children.Insert(index, spacer);
				break;
			}
			}
		}
	}
}
