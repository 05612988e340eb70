using System;
using System.Collections.Generic;
using Aspose.Doc.DocumentModel;

/// <summary>The class that performs OOXML document render</summary>
internal sealed class FieldRunWriter
{
	/// <summary>Document model</summary>
	private DocumentSession session;

	/// <summary>Represents the type of text</summary>
	private FieldRunWriter.TextType textType;

	/// <summary>Pipeline context</summary>
	private ContentSink sink;

	/// <summary>Number of ignored headers/footers</summary>
	private int ignoredCount;

	/// <summary>Overall number of headers/footers</summary>
	private int headerFooterCount;

	/// <summary>STD for default para generation</summary>
	private ItemListRecord2 fallbackContext;

	/// <summary>Last position whose bookmarks were written</summary>
	private int bookmarkEnd = -1;

	/// <summary>Gets pipeline context</summary>
	public ContentSink GetStyle() => sink;

	/// <summary>Sets pipeline context</summary>
	public void SetStyle(ContentSink pipelineCtx) => sink = pipelineCtx;

	/// <summary>Gets Document model</summary>
	public DocumentSession GetDocument() => session;

	/// <summary>Sets Document model</summary>
	public void SetDocument(DocumentSession model) => session = model;

	/// <summary>Sets default para STD</summary>
	internal void SetFallbackContext(ItemListRecord2 std) => fallbackContext = std;

	/// <summary>Render one paragraph</summary>
	/// <param name="doc">Output document</param>
	/// <param name="pos">Paragraph start</param>
	/// <param name="isLast">is last paragraph</param>
	/// <param name="end">Paragraph end</param>
	/// <returns>Enter position of next paragraph</returns>
	internal int ScanSeparators(ParagraphWriter doc, int pos, bool isLast, int end)
	{
		// Scan forward from the paragraph start until a terminator that does not continue into the
		// same section; terminators that do continue are recorded in sectionEnds.
		int current = pos;
		List<int> sectionEnds = new List<int>();
		while (current < session.GetStringTable().ckka() && current < end)
		{
			char c = session.GetStringTable().ckjz(current);
			// A paragraph mark (13), a cell mark (7), or a 12 at a recorded break position
			// ends the scan step; && binds tighter than ||, so the break test applies only to 12.
			if (c == 13 || c == 7 || c == 12 && HasBreakAt(current))
			{
				// A terminator does not end the range when the items on both sides of it compare
				// equal (from cfer when not last, or from cfep followed by a 12); it is kept for
				// later matching against paragraph ends.
				if (current > 0 && (!isLast && session.GetStringTable().ckka() > current + 1 && object.Equals(session.GetBodyWriter().cfer(current - 1), session.GetBodyWriter().cfer(current + 1)) || object.Equals(session.GetBodyWriter().cfep(current - 1), session.GetBodyWriter().cfep(current + 1)) && session.GetStringTable().ckka() > current + 1 && session.GetStringTable().ckjz(current + 1) == 12L))
				{
					sectionEnds.Add(current);
					++current;
					continue;
				}
				break;
			}
			++current;
		}
		// When the scan stops inside the text on a terminator, a 12 is taken into the range and
		// the range is flagged as a section break if a break is recorded there. Any other
		// terminator is simply included.
		if (current < session.GetStringTable().ckka() && current < end)
		{
			if (session.GetStringTable().ckjz(current) == 12L)
				return ProcessRange(doc, pos, current + 1, HasBreakAt(current), sectionEnds);
			++current;
		}
		return ProcessRange(doc, pos, current, false, sectionEnds);
	}

	/// <summary>Proper para render</summary>
	/// <param name="doc">Output doc</param>
	/// <param name="pos">Para start</param>
	/// <param name="end">Para end</param>
	protected int ProcessRange(ParagraphWriter doc, int pos, int end, bool hasSectionBreak, List<int> sectionEnds)
	{
		// Each call starts a fresh section and field state, so field begin/end pairing never spans
		// calls.
		doc.SetSection(new ParagraphProperties2());
		FieldRunWriter.PendingState state = new FieldRunWriter.PendingState();
		int current = pos;
		// With no entries from cfej the fallback context set through SetFallbackContext is used.
		// If that is also null, the per-paragraph loop uses style index 0.
		ItemListRecord2 context = session.GetBodyWriter().cfej().Count > 0 ? session.GetBodyWriter().cfep(current) : fallbackContext;
		SizedItemList[] paras = session.GetTableWriter().dhqw(current, end);
		long[] paraBoundaries = session.GetTableWriter().dhqy(current, end);
		// Section properties come from the last formatting item. The header/footer counter
		// advances only for ranges that end in a section break, even when the context is null.
		if (paras.Length != 0)
		{
			SizedItemList last = paras[paras.Length - 1];
			if (hasSectionBreak)
			{
				if (context != null)
					doc.GetSection().LoadProperties(session, context.GetItems(), context.GetItemCount(), last, session.GetFontWriter().bwkp(end), headerFooterCount);
				++headerFooterCount;
			}
			else if (context != null)
				doc.GetSection().LoadProperties(session, context.GetItems(), context.GetItemCount(), last, null, -1);
		}
		// paraBoundaries holds one more entry than paras, so i + 1 is always in range. The first
		// and last boundaries are clipped to the requested range.
		for (int i = 0; i < paras.Length; ++i)
		{
			long pt1 = paraBoundaries[i];
			long pt2 = paraBoundaries[i + 1];
			if (i == 0 && pt1 < current)
				pt1 = current;
			if (i == paras.Length - 1 && pt2 > end)
				pt2 = end;
			char[] pch = session.GetStringTable().ckkb((int) pt1, (int) (pt2 - pt1));
			// A field begin is looked for only until one is found. After that, each paragraph is
			// tested for the matching end, and once both are seen the state resets for the next
			// field.
			if (!state.HasBegun())
			{
				state.SetBegun(HasFieldBegin(pch, (int) pt1));
				if (state.HasBegun())
					state.SetStartPosition((int) pt1);
			}
			else
			{
				state.SetEnded(HasFieldEnd(pch, (int) pt1));
				if (state.IsEnded())
					state.SetEndPosition((int) pt1);
			}
			bool isLastInParentSection = false;
			// sectionEnds is in ascending order, so only its head can match this paragraph's final
			// character. Consuming the head marks the paragraph as closing a section.
			if (sectionEnds.Count > 0 && sectionEnds[0] == (int) pt2 - 1)
			{
				sectionEnds.RemoveAt(0);
				isLastInParentSection = true;
			}
			WriteBookmarks(doc, current, current + pch.Length);
			// The same state instance is passed on, so WriteText sees begin/end flags already
			// updated for this paragraph.
			FieldRunWriter.PendingState tif = state;
			current = this.WriteParagraph(doc, pch, paras[i], current, context != null ? context.GetItemCount() : 0, isLastInParentSection, tif);
			if (state.IsEnded() && state.HasBegun())
				state = new FieldRunWriter.PendingState();
		}
		return end;
	}

	/// <summary>
	/// Determines whether the specified paragraph contains a field end character.
	/// </summary>
	/// <param name="pch">Array of paragraph characters.</param>
	/// <param name="pos">Paragraph starting position.</param>
	private bool HasFieldEnd(char[] pch, int pos)
	{
		// The paragraph must start with a field end char (0x15), and the comments part must record
		// a matching header with version 140. IndexOf yields -1 when pos is absent, and indexing
		// with it throws.
		if (pch.Length == 0 || pch[0] != '\x0015')
			return false;
		if (session.GetCommentsPart() == null || session.GetCommentsPart().bzbc().Count == 0)
			return false;
		int num1 = session.GetCommentsPart().bzbc().IndexOf((long) pos);
		HeaderRecord header = (HeaderRecord) session.GetCommentsPart().bzbd()[num1];
		return header.GetHeader().alfh() == '\x0015' && header.GetVersion() == 140;
	}

	/// <summary>
	/// Determines whether the specified paragraph contains a field begin character.
	/// </summary>
	/// <param name="pch">Array of paragraph characters.</param>
	/// <param name="pos">Paragraph starting position.</param>
	private bool HasFieldBegin(char[] pch, int pos)
	{
		// Same check as HasFieldEnd, but for a begin char (0x13) with header version 88.
		if (pch.Length == 0 || pch[0] != '\x0013')
			return false;
		if (session.GetCommentsPart() == null || session.GetCommentsPart().bzbc().Count == 0)
			return false;
		int num1 = session.GetCommentsPart().bzbc().IndexOf((long) pos);
		HeaderRecord header = (HeaderRecord) session.GetCommentsPart().bzbd()[num1];
		return header.GetHeader().alfh() == '\x0013' && header.GetVersion() == 88;
	}

	private void WriteBookmarks(ParagraphWriter doc, int start, int end)
	{
		if (this.GetDocument().GetBookmarksById().Count == 0)
			return;
		// The upper bound is inclusive, so a bookmark keyed at the position just past the
		// paragraph is written here; positions already written are not written again.
		for (int key = Math.Max(start, bookmarkEnd + 1); key <= end; ++key)
		{
			List<BookmarkInfo> bookmarkList = null;
			if (this.GetDocument().GetBookmarksById().TryGetValue((long) key, out bookmarkList))
			{
				foreach (BookmarkInfo bookmark in bookmarkList)
				{
					TextBoxWriter run = new TextBoxWriter();
					doc.GetChildren().Add(run);
					switch (bookmark.GetKind())
					{
						case BookmarkType.Start:
							run.SetFrame(new KeyValueProvider());
							run.GetFrame().SetPrimaryText(bookmark.GetName());
							run.GetFrame().SetSecondaryText(bookmark.GetName());
							continue;
						case BookmarkType.End:
							run.SetAnchor(new AnchorFormat());
							run.GetAnchor().elot(bookmark.GetName());
							continue;
						default:
							continue;
					}
				}
			}
		}
		bookmarkEnd = end;
	}

	/// <summary>Writes para begin part</summary>
	private int WriteParagraph(ParagraphWriter doc, char[] pch, SizedItemList formatting, int pos, int styleIndex, bool isLastInParentSection, FieldRunWriter.PendingState state)
	{
		int num1 = pos;
		// While headers/footers are being skipped, the paragraph's length still advances the
		// position so later offsets stay aligned. An empty paragraph also decrements the counter,
		// which can go negative.
		if (this.ignoredCount > 0 || pch.Length == 0)
		{
			--this.ignoredCount;
			return num1 + pch.Length;
		}
		TextBoxWriter run1 = new TextBoxWriter();
		doc.GetChildren().Add(run1);
		run1.SetCharacterFormat(new RunProperties2());
		run1.GetCharacterFormat().ApplySprms(this.session, formatting.GetItems(), false, (ushort) styleIndex);
		this.WriteText(run1, pch, num1, formatting, state);
		// A paragraph that closes a section and ends in a carriage return gets an extra suppressed
		// run carrying the same character formatting.
		if (isLastInParentSection && pch[pch.Length - 1] == '\r')
		{
			TextBoxWriter run2 = new TextBoxWriter();
			doc.GetChildren().Add(run2);
			run2.SetCharacterFormat(new RunProperties2());
			run2.GetCharacterFormat().ApplySprms(this.session, formatting.GetItems(), false, (ushort) styleIndex);
			run2.SetSuppressed(true);
		}
		return num1 + pch.Length;
	}

	/// <summary>Gets the font entry for a given index</summary>
	private FontEntry2 GetFont(short index)
	{
		// The index is used unchecked, so an out-of-range font index from the sprm throws.
		return this.session.GetTableWriter().dhqu().fzdi.cjfw()[(int) index];
	}

	/// <summary>Gets font name and character code from symbol sprms</summary>
	private void GetSymbolInfo(SizedItemList formatting, out string fontName, out short charCode)
	{
		fontName = string.Empty;
		charCode = (short) 0;
		short sti;
		foreach (SprmEntry entry in formatting.GetItems())
		{
			// Only the first symbol sprm counts. Its payload is a 2-byte font index followed by a
			// 2-byte character code.
			if (entry.GetSprm().ewso() == 27145)
			{
				short index = BitConverter.ToInt16(entry.ToBytes(), 0);
				sti = BitConverter.ToInt16(entry.ToBytes(), 2);
				FontEntry2 font = this.GetFont(index);
				fontName = font.GetPrimaryName();
				charCode = sti;
				break;
			}
		}
	}

	/// <summary>Checks if the formatting has a special character</summary>
	private static bool HasSpecialCharacter(SizedItemList formatting)
	{
		foreach (SprmEntry entry in formatting.GetItems())
		{
			// The first recognised sprm decides: CFSpec gives its first byte equal to 1, and any
			// picture, hsp or symbol sprm gives true.
			switch ((SprmOperation) entry.GetSprm().ewso())
			{
				case SprmOperation.sprmCFSpec:
					return entry.ToBytes()[0] == (byte) 1;
				case SprmOperation.sprmCPicLocation:
				case SprmOperation.sprmCHsp:
				case SprmOperation.sprmCSymbol:
					return true;
				default:
					continue;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks whether or not text is behind special breaking character.
	/// </summary>
	/// <param name="pos">Position in text in pt to process.</param>
	protected bool HasBreakAt(int pos)
	{
		// Break positions are stored one past the character, so position p matches an entry equal
		// to p + 1.
		int num = pos + 1;
		for (int index = 0; index < this.session.GetFontWriter().bwkn().Count; ++index)
		{
			if (this.session.GetFontWriter().bwkn()[index] == num)
				return true;
		}
		return false;
	}

	/// <summary>Writes text to open_xml and do special symbols conversion</summary>
	/// <param name="data">Array of chars to write</param>
	/// <param name="pos">Diff-file position of the text</param>
	private void WriteText(TextBoxWriter run, char[] data, int pos, SizedItemList formatting, FieldRunWriter.PendingState state)
	{
		int num1 = pos;
		bool isSpecial = HasSpecialCharacter(formatting);
		// num1 tracks the absolute text position of data[index], which the break and picture
		// lookups need.
		for (int index = 0; index < data.Length; ++num1, ++index)
		{
			char ch = data[index];
			switch (ch)
			{
				// Paragraph marks and 0x05 produce no output.
				case '\x0005':
				case '\r':
					continue;
				// Under special formatting the character stands for a symbol. The run's font and
				// code are taken from the symbol sprm, and a second one in the same run replaces
				// the first.
				case '(':
					if (!isSpecial)
					{
						this.AppendChar(run, ch);
						continue;
					}
					string fontName;
					short symbolCode;
					this.GetSymbolInfo(formatting, out fontName, out symbolCode);
					run.SetTabulation(new NamedNode5());
					run.GetTabulation().SetName(fontName);
					run.GetTabulation().SetParent(new ShortValue2(symbolCode));
					continue;
				case '\x000B':
					run.SetWrapSettings(new WordBreakSettings());
					continue;
				// A page break is written only when no section break is recorded at this position,
				// since a section break already starts the new page.
				case '\x000C':
					if (!this.HasBreakAt(num1))
					{
						run.SetWrapSettings(new WordBreakSettings());
						run.GetWrapSettings().SetWbrType(WordBreakSettings.WbrType.Page);
					}
					if (this.session.GetParentBuilder() != null && this.session.GetParentBuilder().giro() != null)
					{
						this.session.GetParentBuilder().giro().__n3b9d9dbc378d622660aa6eff(new Range(1, 0, (Range.RangeKind) 1));
						continue;
					}
					continue;
				case '\x000E':
					run.SetWrapSettings(new WordBreakSettings());
					run.GetWrapSettings().SetWbrType(WordBreakSettings.WbrType.Column);
					continue;
				// Field code text follows, so text type switches to Instr even when the begin is
				// not emitted. A run holds one field char, and later ones overwrite it.
				case '\x0013':
					this.textType = FieldRunWriter.TextType.Instr;
					if (!state.HasBegun())
						continue;
					run.SetColumnLayout(new FieldCodeInfo());
					run.GetColumnLayout().SetCharType(FieldCodeInfo.WfldCharTypeProperty.Begin);
					continue;
				case '\x0014':
					run.SetColumnLayout(new FieldCodeInfo());
					run.GetColumnLayout().SetCharType(FieldCodeInfo.WfldCharTypeProperty.Separate);
					this.textType = FieldRunWriter.TextType.Text;
					continue;
				case '\x0015':
					run.SetColumnLayout(new FieldCodeInfo());
					run.GetColumnLayout().SetCharType(FieldCodeInfo.WfldCharTypeProperty.End);
					this.textType = FieldRunWriter.TextType.Text;
					continue;
				case '\x0008':
					if (!isSpecial)
					{
						this.AppendChar(run, ch);
						continue;
					}
					PageFrameRecord frame = this.session.GetStyleTable().eawc.ghmv(num1);
					if (frame == null)
						continue;
					object obj = this.session.GetStyleTable().eawd.anjn(frame.GetSequenceNumber());
					if (obj == null)
						continue;
					DocumentImageHelpers.AppendPictureShape(this.session, frame, obj, run, sink);
					continue;
				case '\x0001':
					if (!isSpecial)
					{
						this.AppendChar(run, ch);
						continue;
					}
					// Inside an open field the 0x01 object goes through CultureSettings2.
					// Otherwise it is written as a picture shape.
					if (state.HasBegun())
					{
						CultureSettings2.Apply(this.session, run, formatting, sink);
						continue;
					}
					DocumentImageHelpers.AppendPictureShape(this.session, run, formatting, sink);
					continue;
				case '\x0002':
					if (isSpecial)
						continue;
					this.AppendChar(run, ch);
					continue;
				default:
					// Control characters and 0xFFFF are dropped; tab is the only control character
					// kept.
					if (ch > 31 && ch != 65535 || ch == '\t')
						this.AppendChar(run, ch);
					continue;
			}
		}
	}

	/// <summary>Adds char to a top text container</summary>
	/// <param name="c">Char to insert</param>
	private void AppendChar(TextBoxWriter run, char c)
	{
		switch (this.textType)
		{
			case FieldRunWriter.TextType.Del:
				// Each call concatenates a new string, so long runs cost quadratic time.
				run.SetTypeface($"{run.GetTypeface()}{c}");
				break;
			case FieldRunWriter.TextType.Instr:
				run.SetFieldCode($"{run.GetFieldCode()}{c}");
				break;
			case FieldRunWriter.TextType.Text:
				if (run.GetIndentation() == null)
					run.SetIndentation(new TextContent());
				TextContent content = run.GetIndentation();
				content.SetText($"{content.GetText()}{c}");
				break;
			case FieldRunWriter.TextType.DelInstr:
				run.SetTitle($"{run.GetTitle()}{c}");
				break;
		}
	}

	/// <summary>
	/// Helper class hold information about the state of processing the current paragraph inside body.
	/// </summary>
	private sealed class PendingState
	{
		private bool begun;
		private bool ended;
		private int startPosition;
		private int endPosition;

		public PendingState()
		{
			this.startPosition = 0;
			this.endPosition = 0;
		}

		/// <summary>
		/// Gets a value indicating whether a field begin character was found.
		/// </summary>
		public bool HasBegun()
		{
			return this.begun;
		}

		/// <summary>
		/// Sets a value indicating whether a field begin character was found.
		/// </summary>
		public void SetBegun(bool value)
		{
			this.begun = value;
		}

		/// <summary>
		/// Gets a value indicating whether a field end character was found.
		/// </summary>
		public bool IsEnded()
		{
			return this.ended;
		}

		/// <summary>
		/// Sets a value indicating whether a field end character was found.
		/// </summary>
		public void SetEnded(bool value)
		{
			this.ended = value;
		}

		/// <summary>
		/// Gets the field begin character position.
		/// </summary>
		public int GetStartPosition()
		{
			return this.startPosition;
		}

		/// <summary>
		/// Sets the field begin character position.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetStartPosition(int value)
		{
			this.startPosition = value;
		}

		/// <summary>
		/// Gets the field end character position.
		/// </summary>
		public int GetEndPosition()
		{
			return this.endPosition;
		}

		/// <summary>
		/// Sets the field end character position.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetEndPosition(int value)
		{
			this.endPosition = value;
		}
	}

	/// <summary>Text nodes types, used in state machine</summary>
	internal enum TextType
	{
		Text,
		Instr,
		Del,
		DelInstr,
	}
}
