/// <summary>
/// Merges small nearby glyph nodes into their larger neighbours while page blocks are laid out,
/// then hands each block on for styling and output. ProcessDocument walks the pages and calls
/// LayoutSection for each one. LayoutSection sets up every block of every run and links it to a
/// page fragment. For a non-empty block it calls ConnectNodeChains, which pairs neighbouring nodes
/// on each line, tries a horizontal merge and then a vertical one, and records each outcome as a
/// flag in the node's style. The block's style is then resolved from its first node, so merging
/// must finish before that.
/// </summary>
internal sealed class GlyphMerger : FileHelperBase {
	//Constructors
	public GlyphMerger() {
		PrepareStatics(this);
	}
	//Methods
	protected static void PrepareStatics(GlyphMerger merger) {
	}
	/// <summary>
	/// True only when all three tests hold. Take a neighbour of font size 10: the node's size must
	/// be below 8, its Top must be above neighbour.Top + 3.2, and DistanceTo must be under 10.
	/// </summary>
	public static bool IsMergeCandidate(TextNode2 node, TextNode2 neighbour) {
		if (node.GetFontSize() < neighbour.GetFontSize() * 0.8 && node.Top > neighbour.Top + neighbour.GetFontSize() * 0.32 && node.DistanceTo(neighbour) < neighbour.GetFontSize()) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Uses the same size and distance tests as IsMergeCandidate, but compares bottoms: with
	/// neighbour size 10, node.Bottom must be below neighbour.Bottom - 2. Both nodes must also fail
	/// the 20-unit angle test, neither text may equal the table string, and the node must be at
	/// script level 0, or at level 1 with a suffix equal to that same string.
	/// </summary>
	public static bool IsVerticalMergeCandidate(TextNode2 node, TextNode2 neighbour) {
		if (node.GetFontSize() < neighbour.GetFontSize() * 0.8 && node.Bottom < neighbour.Bottom - neighbour.GetFontSize() * 0.2 && node.DistanceTo(neighbour) < neighbour.GetFontSize() && !GlyphMerger.IsAlignedWithinTolerance(node) && !GlyphMerger.IsAlignedWithinTolerance(neighbour) && node.GetText() != StringTable2.GetString2(2122307402) && neighbour.GetText() != StringTable2.GetString2(2122307402)) {
			if (node.ScriptLevel == 0 || (node.ScriptLevel == 1 && node.GetSuffix() == StringTable2.GetString2(2122307402))) {
				return true;
			}
		}
		return false;
	}
	public static bool TryMergeHorizontal(TextNode2 node, TextNode2 neighbour) {
		if (GlyphMerger.IsMergeCandidate(node, neighbour)) {
			// The node's style number is doubled and capped by the neighbour's value, then rounded
			// and written back to the node only. With node 6 and neighbour 10 the node gets 10;
			// with node 4 it gets 8.
			double fontSize = System.Math.Min(Converter3.GetNumber(node.GetStyle(), StringTable2.GetString2(2122295784), 1280549057, true) * 2, Converter3.GetNumber(neighbour.GetStyle(), StringTable2.GetString2(2122295784), 1280549057, true));
			Converter3.SetNumber(node.GetStyle(), StringTable2.GetString2(2122295784), 1280549057, NumericRounding.Round(fontSize));
			return true;
		}
		return false;
	}
	public static bool TryMergeVertical(TextNode2 node, TextNode2 neighbour) {
		if (GlyphMerger.IsVerticalMergeCandidate(node, neighbour)) {
			double fontSize = System.Math.Min(Converter3.GetNumber(node.GetStyle(), StringTable2.GetString2(2122295784), 1280549057, true) * 2, Converter3.GetNumber(neighbour.GetStyle(), StringTable2.GetString2(2122295784), 1280549057, true));
			Converter3.SetNumber(node.GetStyle(), StringTable2.GetString2(2122295784), 1280549057, NumericRounding.Round(fontSize));
			return true;
		}
		return false;
	}
	public static bool IsAlignedWithinTolerance(TextNode2 node) {
		// The tolerance is 20.0, so a node counts as aligned when its Angle and BaseAngle are
		// within that margin by FloatComparer's test.
		return FloatComparer.AreClose(node.Angle, node.BaseAngle, 20.0d);
	}
	/// <summary>
	/// Only nodes on the same line are paired, each with the node just before it. The first node on
	/// a line is stored as previous and is never tested on its own.
	/// </summary>
	public static void ConnectNodeChains(TextBlock block) {
		int columnIndex = 0;
		while (columnIndex < block.Columns.Count) {
			TextColumn column = (TextColumn)block.Columns[columnIndex];
			columnIndex++;
			int lineIndex = 0;
			while (lineIndex < column.Lines.Count) {
				TextLine line = (TextLine)column.Lines[lineIndex];
				lineIndex++;
				TextNode2 previous = null;
				int nodeIndex = 0;
				while (nodeIndex < line.Nodes.Count) {
					TextNode2 current = (TextNode2)line.Nodes[nodeIndex];
					nodeIndex++;
					if (previous == null) {
						previous = current;
					} else {
						Converter3.ToBoolean(Converter3.SetMember(current.GetStyle(), StringTable2.GetString2(2121056032), 706732572, GlyphMerger.TryMergeHorizontal(current, previous)));
						// The reverse attempt, previous merged into current, runs only if neither
						// node carries the horizontal flag. Previous may still carry the flag from
						// the pair before it, and that blocks a second merge of the same node.
						if (!Converter3.ToBoolean(Converter3.GetMember(current.GetStyle(), StringTable2.GetString2(2121056032), 706732572, true)) && !Converter3.ToBoolean(Converter3.GetMember(previous.GetStyle(), StringTable2.GetString2(2121056032), 706732572, true))) {
							Converter3.ToBoolean(Converter3.SetMember(previous.GetStyle(), StringTable2.GetString2(2121056032), 706732572, GlyphMerger.TryMergeHorizontal(previous, current)));
						}
						// A vertical merge is tried only when no horizontal merge was flagged on
						// current. It follows the same order: current into previous first, then
						// the reverse if neither node carries the vertical flag.
						if (!Converter3.ToBoolean(Converter3.GetMember(current.GetStyle(), StringTable2.GetString2(2121056032), 706732572, true))) {
							Converter3.ToBoolean(Converter3.SetMember(current.GetStyle(), StringTable2.GetString2(2121056020), 741163617, GlyphMerger.TryMergeVertical(current, previous)));
							if (!Converter3.ToBoolean(Converter3.GetMember(current.GetStyle(), StringTable2.GetString2(2121056020), 741163617, true)) && !Converter3.ToBoolean(Converter3.GetMember(previous.GetStyle(), StringTable2.GetString2(2121056020), 741163617, true))) {
								Converter3.ToBoolean(Converter3.SetMember(previous.GetStyle(), StringTable2.GetString2(2121056020), 741163617, GlyphMerger.TryMergeVertical(previous, current)));
							} else {
								Converter3.ToBoolean(Converter3.GetMember(previous.GetStyle(), StringTable2.GetString2(2121056020), 741163617, true));
							}
						}
					}
					previous = current;
				}
			}
		}
	}
	/// <summary>
	/// Pages are handled one at a time in list order, and each page is passed together with the
	/// document that resolves styles.
	/// </summary>
	public static void ProcessDocument(DocumentModel document) {
		int pageIndex = 0;
		while (pageIndex < document.Pages.Count) {
			PageLayout2 page = (PageLayout2)document.Pages[pageIndex];
			pageIndex++;
			GlyphMerger.LayoutSection(page, document);
		}
	}
	/// <summary>
	/// Does nothing for a block that is already linked. Otherwise every fragment on the page that
	/// the block contains and whose link is unused gives that link to the block and is marked
	/// consumed.
	/// </summary>
	public static void LinkSectionEnds(TextBlock block, PageLayout2 page) {
		if (!block.IsLinked) {
			int fragmentIndex = 0;
			while (fragmentIndex < page.Fragments.Count) {
				TextFragment2 fragment = (TextFragment2)page.Fragments[fragmentIndex];
				fragmentIndex++;
				if (block.Contains(fragment)) {
					if (!fragment.Link.IsUsed) {
						block.Link = fragment.Link;
						fragment.IsConsumed = true;
					}
				}
			}
		}
	}
	public static void LayoutSection(PageLayout2 page, DocumentModel document) {
		LayoutTrace.Begin(StringTable2.GetString2(2120985951));
		int blockCount = 0;
		int sectionIndex = 0;
		while (sectionIndex < page.Body.Sections.Count) {
			TextSection section = (TextSection)page.Body.Sections[sectionIndex];
			sectionIndex++;
			int runIndex = 0;
			while (runIndex < section.Runs.Count) {
				TextRun2 run = (TextRun2)section.Runs[runIndex];
				runIndex++;
				// The counter restarts for each run, so the indent below is set only for the first
				// block of a run. Example: Left 72 with body Left 50 gives an indent of 22.
				// Floating first blocks are skipped.
				blockCount = 0;
				int blockIndex = 0;
				while (blockIndex < run.GetBlocks().Count) {
					TextBlock block = (TextBlock)run.GetBlocks()[blockIndex];
					blockIndex++;
					block.SetAlignment(run.Alignment);
					block.SetWidth(run.GetWidth(), true);
					if (blockCount == 0 && !block.IsFloating()) {
						block.SetIndent(block.Left - page.Body.Left);
					}
					// A fixed-layout section is neither painted nor registered; its blocks are
					// switched to absolute horizontal placement instead.
					if (!section.IsFixedLayout()) {
						BlockPainter.Paint(block);
						BlockRegistrar.Register(block);
					} else {
						block.HorizontalMode = LayoutMode3.Absolute;
					}
					// Linking must happen before the style is resolved, because the block's link
					// is passed to ResolveStyle.
					GlyphMerger.LinkSectionEnds(block, page);
					ScriptObject link = null;
					if (block.Link != null) {
						link = block.Link;
					}
					// An empty block takes the default style, with its size lowered to the block's
					// own size rounded up when that is smaller. A block of 9.3 against a default
					// of 12 gets 10. The block is treated as single-line, placed left and top.
					if (block.Nodes.Count == 0) {
						object defaultStyle = TextBlock.CreateDefaultStyle();
						if (block.GetFontSize() < Converter3.GetNumber(defaultStyle, StringTable2.GetString2(2122295784), 1280549057, true)) {
							Converter3.SetNumber(defaultStyle, StringTable2.GetString2(2122295784), 1280549057, (int)System.Math.Ceiling(block.GetFontSize()));
						}
						block.Style = document.ResolveStyle(defaultStyle, block, false, LayoutMode3.Left, LayoutMode3.Top, link);
					} else {
						GlyphMerger.ConnectNodeChains(block);
						// Merging runs first so that the first node's style already holds any
						// merged size. The multi-line argument is true whenever the line count is
						// not exactly 1.
						block.Style = document.ResolveStyle(((TextNode2)block.Nodes[0]).GetStyle(), block, !(block.GetLineCount() == 1), block.HorizontalMode, block.VerticalMode, link);
					}
					LayoutEmitter.Emit(block);
					blockCount++;
				}
			}
		}
		LayoutTrace.End();
	}
}
