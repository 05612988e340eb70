/*
 * Turns a tree of page nodes into drawing commands on a DviRenderer and echoes progress to the
 * Emitter3 writer. RenderCell checks one page's size, writes its counters, creates the drawer and
 * document preamble on the first page, and then walks the page with RenderSequence for horizontal
 * lists or RenderSequenceLinear for vertical ones. These two call each other for nested blocks and
 * repeated leader boxes. cursorX and cursorY hold the wanted position, while the drawer's H and V
 * hold the emitted one, and SyncH and SyncV bring them together before anything is drawn. Finish
 * must run after the last page to close any open levels and write the postamble, and the empty
 * virtual hooks let subclasses add behaviour at fixed points.
 */
using System;
using System.Collections.Generic;

internal class PageRenderer8 : DrawingHookBase
{
	private ScriptParser parser;

	private Emitter3 output;

	/// <summary>
	/// A one-element array, so the drawer is built over the array itself rather than over a single
	/// cell; SetCell replaces element 0 in place.
	/// </summary>
	private readonly GraphicElement3[] cellSlot = new GraphicElement3[1];

	private DviRenderer drawer;

	/// <summary>
	/// Passed as the last two BeginPage arguments on every page; subclasses may change them through
	/// SetMaxX and SetMaxY.
	/// </summary>
	private int maxX = 6553600;

	private int maxY = 6553600;

	private int offsetX;

	private int offsetY;

	private Node2 currentNode;

	private StyledElement currentBlock;

	/// <summary>
	/// Zero means no page has been started yet: the drawer is created and the document preamble
	/// written only then, and Finish skips the postamble.
	/// </summary>
	private short pageCount;

	/// <summary>
	/// Running maxima over all accepted pages (width, height and nesting depth), handed to
	/// EndDocument in Finish.
	/// </summary>
	private int maxWidth;

	private int maxHeight;

	private short maxDepth;

	/// <summary>
	/// True while copies of a repeated leader box are drawn; it is passed to the parser for aovl
	/// nodes and restored after each copy.
	/// </summary>
	private bool inRepeat;

	private int cursorX;

	private int cursorY;

	/// <summary>
	/// Nesting level of the block being walked; -1 means none is open. Only levels above 0 wrap
	/// their block in SaveState and RestoreState.
	/// </summary>
	private short depth = -1;

	/// <summary>
	/// Font data keyed by font.bhbr(); CreateChild's shallow copy shares this dictionary with every
	/// clone.
	/// </summary>
	private Dictionary<string, FontFile> fontCache = new Dictionary<string, FontFile>();

	private string specialText;

	internal PageRenderer8()
	{
	}

	/// <summary>
	/// Used only by CreateChild; it points the clone at a new parser, emitter and cell and resets
	/// the emitter's saved index to 0.
	/// </summary>
	private void Initialize(ScriptParser context, Emitter3 emitter, GraphicElement3 cell)
	{
		parser = context;
		output = emitter;
		SetCell(cell);
		output.SetSavedIndex(0);
	}

	protected ScriptParser GetContext()
	{
		return parser;
	}

	protected Emitter3 GetOutput()
	{
		return output;
	}

	protected GraphicElement3 GetCell()
	{
		return cellSlot[0];
	}

	protected void SetCell(GraphicElement3 cell)
	{
		cellSlot[0] = cell;
	}

	protected DviRenderer GetDrawer()
	{
		return drawer;
	}

	protected int GetPageCount()
	{
		return pageCount;
	}

	protected int GetCursorX()
	{
		return cursorX;
	}

	protected void SetCursorX(int value)
	{
		cursorX = value;
	}

	protected int GetCursorY()
	{
		return cursorY;
	}

	protected void SetCursorY(int value)
	{
		cursorY = value;
	}

	protected Node2 GetCurrentNode()
	{
		return currentNode;
	}

	protected void SetCurrentNode(Node2 value)
	{
		currentNode = value;
	}

	protected StyledElement GetCurrentBlock()
	{
		return currentBlock;
	}

	protected void SetCurrentBlock(StyledElement value)
	{
		currentBlock = value;
	}

	protected int GetMaxX()
	{
		return maxX;
	}

	protected void SetMaxX(int value)
	{
		maxX = value;
	}

	protected int GetMaxY()
	{
		return maxY;
	}

	protected void SetMaxY(int value)
	{
		maxY = value;
	}

	protected int GetOffsetX()
	{
		return offsetX;
	}

	protected void SetOffsetX(int value)
	{
		offsetX = value;
	}

	protected int GetOffsetY()
	{
		return offsetY;
	}

	protected void SetOffsetY(int value)
	{
		offsetY = value;
	}

	internal void WriteDiagnostics()
	{
		ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "oYJG^`Pffp", new object[1] { this });
	}

	/// <summary>
	/// Opens the output file only when the cell is not visible and the writer's aocg() value is
	/// null or empty.
	/// </summary>
	private void EnsureOutputOpen()
	{
		if (!GetCell().IsVisible() && string.IsNullOrEmpty(output.GetWriter().aocg()))
		{
			output.OpenFile();
		}
	}

	/// <summary>
	/// Character cells number fonts from 1 and the drawer from 0, so cell font 3 is defined as
	/// drawer font 2, matching SelectFont(Index - 1).
	/// </summary>
	private void RegisterFont(int fontNumber, FieldInfo2 font)
	{
		drawer.DefineFont(fontNumber - 1, 0, font);
	}

	/// <summary>
	/// Renders one page and always closes and disposes it, even when it is rejected as too large;
	/// after the fourth page of an incomplete parse it throws mcm once cleanup is done.
	/// </summary>
	internal void RenderCell(BlockNode3 page)
	{
		if (GetCell() == null)
		{
			return;
		}
		InitializeDrawer();
		if (output.dnft() > 0)
		{
			output.GetWriter().aodg(string.Empty).aoda()
				.aode(StringTable5.Lookup(-843643917));
		}
		output.GetWriter().aofd();
		output.GetWriter().aodd('[');
		// Finds the last non-zero of the ten counters, stopping at counter 0, so counters
		// 5,0,2,0,… print as "[5.0.2". Counter 0 is always printed, even when it is zero.
		int lastCounter = 9;
		while (output.GetIntFromKey55(lastCounter) == 0 && lastCounter > 0)
		{
			lastCounter--;
		}
		for (int i = 0; i <= lastCounter; i++)
		{
			output.GetWriter().aodk(output.GetIntFromKey55(i));
			if (i < lastCounter)
			{
				output.GetWriter().aodd('.');
			}
		}
		// With dnft() > 0 the bracket closes now and the page dump follows; otherwise the bracket
		// closes only after the page is drawn.
		if (output.dnft() > 0)
		{
			output.GetWriter().aodd(']');
			output.SaveOutputMode();
			output.GetWriter().aodz(page);
			output.RestoreOutputMode(true);
		}
		bool limitReached = false;
		// Each of height and depth is first checked on its own against 1073741823 (2^30 − 1), then
		// the offset sums are checked. A page that fails is reported and not drawn.
		if (page.agbu > 1073741823 || page.agbv > 1073741823 || page.agbu + page.agbv + output.dnhu() > 1073741823 || page.agbt + output.dnht() > 1073741823)
		{
			output.BeginMessage(StringTable5.Lookup(-843644003));
			output.dnkx(StringTable5.Lookup(-843641785), true).dnkx(StringTable5.Lookup(-843641730), false);
			output.EmitStatement();
			if (output.dnft() <= 0)
			{
				output.SaveOutputMode();
				output.GetWriter().aodg(StringTable5.Lookup(-843641795)).aodz(page);
				output.RestoreOutputMode(true);
			}
		}
		else
		{
			// Only pages that pass the size check update the maxima later written by EndDocument.
			if (page.agbu + page.agbv + output.dnhu() > maxWidth)
			{
				maxWidth = page.agbu + page.agbv + output.dnhu();
			}
			if (page.agbt + output.dnht() > maxHeight)
			{
				maxHeight = page.agbt + output.dnht();
			}
			// The drawer is reset to the origin with font number 0, so the first character always
			// forces a SelectFont; the horizontal cursor starts at the dnht() offset.
			drawer.SetH(0);
			drawer.SetV(0);
			cursorX = output.dnht();
			drawer.SetFontNumber(0);
			OnElementStart(page);
			EnsureOutputOpen();
			output.dnlm();
			// The preamble is written once. The writer's buffer is filled under print mode aorl,
			// with dnfb() split as dnfb()/60/60 and dnfb()/60%60 (45000 gives 12 and 30). The text
			// is then passed to BeginDocument, and the buffer is cleared so the text does not
			// reach normal output.
			if (pageCount == 0)
			{
				PrintMode savedMode = output.dnbi;
				output.dnbi = PrintMode.aorl;
				output.GetWriter().aode(StringTable5.Lookup(-843641629)).aodk(output.dnfe())
					.aodd('.')
					.aodl(output.dnfd())
					.aodd('.')
					.aodl(output.dnfc())
					.aodd(':')
					.aodl(output.dnfb() / 60 / 60)
					.aodl(output.dnfb() / 60 % 60);
				output.dnbi = savedMode;
				string comment = output.GetWriter().aodb().ToString();
				drawer.BeginDocument(2, 1, 65536, output.dnex(), comment.Length, comment);
				OnDocumentBegin();
				output.GetWriter().aodb().Length = 0;
			}
			drawer.BeginPage(output.GetIntFromKey55(0), output.GetIntFromKey55(1), output.GetIntFromKey55(2), output.GetIntFromKey55(3), output.GetIntFromKey55(4), output.GetIntFromKey55(5), output.GetIntFromKey55(6), output.GetIntFromKey55(7), output.GetIntFromKey55(8), output.GetIntFromKey55(9), maxX, maxY);
			// The cell is begun after BeginPage and before the clip rectangle is set.
			FinishCell();
			drawer.SetClipRectangle(offsetX, offsetY, output.dnhb(), output.dnhc());
			PositionPageStart(page);
			currentNode = page;
			// An aouw page is a vertical list and is walked by RenderSequenceLinear; every other
			// kind is walked horizontally.
			if (page.fach() == NodeKind4.aouw)
			{
				RenderSequenceLinear();
			}
			else
			{
				RenderSequence();
			}
			OnPageEnd();
			drawer.EmitSpecial();
			OnPageFinished();
			pageCount++;
			// Resets the level so the next page starts its outermost block at depth 0 again.
			depth = -1;
			if (!parser.IsComplete && pageCount == 4)
			{
				limitReached = true;
			}
		}
		OnElementEnd();
		if (output.dnft() <= 0)
		{
			output.GetWriter().aodd(']');
		}
		output.SetSavedIndex(0);
		page.Dispose();
		if (limitReached)
		{
			output.GetWriter().aodg(StringTable5.Lookup(-843641616));
			throw new mcm();
		}
	}

	/// <summary>
	/// Puts the baseline below the page's height plus the vertical offset dnhu(); subclasses may
	/// override this.
	/// </summary>
	protected virtual void PositionPageStart(BlockNode3 page)
	{
		cursorY = page.agbu + output.dnhu();
	}

	/// <summary>
	/// Moves the drawer only when its H differs from the cursor, so runs of output do not emit
	/// redundant position changes.
	/// </summary>
	private void SyncH()
	{
		if (cursorX != drawer.GetH())
		{
			drawer.SetH(cursorX);
		}
	}

	private void SyncV()
	{
		if (cursorY != drawer.GetV())
		{
			drawer.SetV(cursorY);
		}
	}

	/// <summary>
	/// Keeps a float within ±1e9 so the later Math.Round and int cast stay inside the int range.
	/// </summary>
	protected float ClampCoordinate(float value)
	{
		if (value > 1E+09f)
		{
			return 1E+09f;
		}
		if (value < -1E+09f)
		{
			return -1E+09f;
		}
		return value;
	}

	/// <summary>
	/// Walks a horizontal list. cursorX advances across the nodes at baseline baseY, and each node
	/// kind either draws, recurses or only moves the cursor. The action value left after the switch
	/// decides the follow-up: 0 draws a rule of height by width, and 1 only skips width.
	/// </summary>
	protected void RenderSequence()
	{
		int tabOffset = 0;
		float tabPosition = 0f;
		StyledElement block = (StyledElement)currentNode;
		currentBlock = block;
		CellRef cellRef = block.bloy;
		LayoutNode layout = block.blox;
		depth++;
		if (depth > 0)
		{
			drawer.SaveState();
		}
		if (depth > maxDepth)
		{
			maxDepth = depth;
		}
		int baseY = cursorY;
		int savedV = 0;
		int savedH = 0;
		OnGlyphDrawn(block, tabOffset, tabPosition);
		int startX = cursorX;
		int savedX = 0;
		for (int i = 0; i < block.agby().Count; i++)
		{
			Node2 node = block.agby()[i];
			int height = 0;
			int depthBelow = 0;
			int width = 0;
			int action = -1;
			// This loop lets a node be replaced and handled again: aovm unwraps to its inner node,
			// and a marker whose AdvanceMarker returns false is retried.
			while (true)
			{
				if (node is CharCell)
				{
					SyncH();
					SyncV();
					// Consecutive character cells are drawn as one run without re-syncing the
					// position. i is advanced inside the run, so the outer loop's i++ continues
					// after the first node that is not a character.
					while (true)
					{
						CharCell charCell = (CharCell)node;
						FieldInfo2 font = output.GetHelper().dfot(charCell.Index);
						// Font data is loaded and defined in the drawer only on the font's first
						// use (the bhbx flag), and a font is selected only when it differs from
						// the current one.
						if (charCell.Index != drawer.GetFontNumber())
						{
							if (!font.bhbx())
							{
								LoadFontData(font);
								RegisterFont(charCell.Index, font);
								font.bhby(true);
							}
							drawer.SelectFont(charCell.Index - 1);
							drawer.SetFontNumber(charCell.Index);
						}
						CharInfo2 glyph = font.bhbm().FindGlyph(charCell.Symbol);
						int advance = font.bhbm().GetLeftClassIndex(glyph.bynz());
						drawer.PutChar(charCell.Symbol);
						cursorX += advance;
						if (++i != block.agby().Count)
						{
							node = block.agby()[i];
							if (node == null || !(node is CharCell))
							{
								break;
							}
							continue;
						}
						// A run that reaches the end of the list sets node to null, so nothing
						// further is processed for this index.
						node = null;
						break;
					}
					drawer.SetH(cursorX);
					if (node == null)
					{
						break;
					}
				}
				height = 0;
				depthBelow = 0;
				width = 0;
				action = -1;
				switch (node.fach())
				{
				case NodeKind4.aouw:
				case NodeKind4.aouv:
				{
					StyledElement child = (StyledElement)node;
					RenderNestedBlock(block, child, baseY, ref savedH, ref savedV, ref savedX);
					break;
				}
				// A rule takes its own height, depth and width; the pending text is flushed first
				// so the rule comes after it.
				case NodeKind4.aouz:
					drawer.FlushPendingText();
					height = ((TripleValueNode)node).agbu;
					depthBelow = ((TripleValueNode)node).agbv;
					width = ((TripleValueNode)node).agbt;
					action = 0;
					break;
				case NodeKind4.aovl:
					parser.__n3498324ffef1b1520dff03e9((ElementBase14)node, inRepeat);
					break;
				// Leader node: the tab-adjusted width is computed first. Levels below 100, or a
				// layout result that is no longer aovh, only skip that width. A rule child is
				// drawn as one rule across the width, and any other child is repeated as boxes.
				case NodeKind4.aovh:
				{
					drawer.FlushPendingText();
					NestedLevel level = (NestedLevel)node;
					ComputeTabAdvance(block, level, layout, cellRef, ref width, ref tabPosition, ref tabOffset);
					node = ResolveLayout(level, layout, cellRef, width);
					if (GetOutput().IsSeekable())
					{
						GetOutput().GetWriter().aoda();
						node.__n9c43a12c17325f8d2be4e089(GetOutput().GetWriter());
						GetOutput().GetWriter().aoda();
					}
					if (node.fach() != NodeKind4.aovh)
					{
						action = 1;
						break;
					}
					if (level.Level < 100)
					{
						action = 1;
						break;
					}
					BlockNode3 child = level.Child;
					if (child.fach() == NodeKind4.aouz)
					{
						height = child.agbu;
						depthBelow = child.agbv;
						action = 0;
						break;
					}
					int childWidth = child.agbt;
					if (childWidth <= 0 || width <= 0)
					{
						action = 1;
						break;
					}
					// Adding 10 of slack lets a copy that ends exactly at the edge still fit;
					// RewindCursor takes the slack back off, so the cursor ends at the original
					// cursorX plus width.
					width += 10;
					OnBeforeRepeat();
					int limit = cursorX + width;
					int gap = 0;
					int count = width / childWidth;
					int remainder = width % childWidth;
					// Level 100 snaps to multiples of childWidth from startX (startX 0, cursorX
					// 25, width 10 gives 30). Level 101 centres the copies. Other levels spread
					// the leftover space: width 35, childWidth 10 gives count 3, remainder 5, gap
					// 1, start +1.
					switch (level.Level)
					{
					case 100:
						savedH = cursorX;
						cursorX = startX + childWidth * ((cursorX - startX) / childWidth);
						if (cursorX < savedH)
						{
							cursorX += childWidth;
						}
						break;
					case 101:
						cursorX += remainder / 2;
						break;
					default:
						gap = remainder / (count + 1);
						cursorX += (remainder - (count - 1) * gap) / 2;
						break;
					}
					// Each copy is drawn at baseY plus the child's shift, inside a saved drawer
					// position. The next copy starts at the saved H plus childWidth plus gap.
					while (cursorX + childWidth <= limit)
					{
						cursorY = baseY + ((StyledElement)child).blov;
						SyncV();
						savedV = drawer.GetV();
						SyncH();
						savedH = drawer.GetH();
						currentNode = child;
						OnRepeatIteration(childWidth);
						bool wasInRepeat = inRepeat;
						inRepeat = true;
						OnBlockEnter();
						if (child.fach() == NodeKind4.aouw)
						{
							RenderSequenceLinear();
						}
						else
						{
							RenderSequence();
						}
						currentNode = child;
						currentBlock = block;
						OnBlockExit();
						inRepeat = wasInRepeat;
						drawer.SetV(savedV);
						drawer.SetH(savedH);
						cursorY = baseY;
						cursorX = savedH + childWidth + gap;
					}
					RewindCursor(limit);
					break;
				}
				// When AdvanceMarker returns false, the loop goes round again with the node it may
				// have replaced, without consuming the index.
				case NodeKind4.aovf:
					OnMarker(((MarkerItem)node).fogy);
					if (!AdvanceMarker(ref node, i, block, tabOffset, tabPosition, startX, ref width))
					{
						continue;
					}
					drawer.FlushPendingText();
					break;
				case NodeKind4.aovi:
				{
					Gap spacing = (Gap)node;
					// A spacing node always moves the cursor; the pending text is flushed only
					// when fanl is non-zero.
					cursorX += spacing.fank;
					if ((int)spacing.fanl == 0)
					{
						break;
					}
					drawer.FlushPendingText();
					break;
				}
				case NodeKind4.aovm:
					node = ((ArrayNode2)node).flun;
					continue;
				default:
					// Any other kind goes to UpdateIndex, which may move startX, the origin used
					// by level-100 leader alignment.
					UpdateIndex(node, ref startX);
					break;
				}
				break;
			}
			switch (action)
			{
			case 0:
				// BlockNode3.agbs means "inherit": the enclosing block's height or depth is used
				// instead. The rule's bottom sits depthBelow below the baseline, and cursorX
				// advances by width even when nothing is drawn.
				if (height == BlockNode3.agbs)
				{
					height = block.agbu;
				}
				if (depthBelow == BlockNode3.agbs)
				{
					depthBelow = block.agbv;
				}
				height += depthBelow;
				if (height > 0 && width > 0)
				{
					SyncH();
					cursorY = baseY + depthBelow;
					SyncV();
					drawer.FillRule(height, width);
					cursorY = baseY;
					drawer.SetH(drawer.GetH() + width);
				}
				cursorX += width;
				break;
			case 1:
				cursorX += width;
				break;
			}
		}
		OnTextRunEnd(block);
		if (depth > 0)
		{
			drawer.RestoreState();
		}
		depth--;
	}

	/// <summary>
	/// An empty child only advances by its width. Otherwise the child is drawn with its baseline
	/// shifted by blov, the drawer position is restored, and the cursor moves to the child's start
	/// plus its width.
	/// </summary>
	protected virtual void RenderNestedBlock(StyledElement parent, StyledElement child, int baseY, ref int savedH, ref int savedV, ref int savedX)
	{
		if (child.agby() == null || child.agby().Count == 0)
		{
			cursorX += child.agbt;
			return;
		}
		savedH = drawer.GetH();
		savedV = drawer.GetV();
		cursorY = baseY + child.blov;
		currentNode = child;
		savedX = cursorX;
		OnBlockEnter();
		if (child.fach() == NodeKind4.aouw)
		{
			RenderSequenceLinear();
		}
		else
		{
			RenderSequence();
		}
		currentNode = child;
		currentBlock = parent;
		OnBlockExit();
		drawer.SetH(savedH);
		drawer.SetV(savedV);
		cursorX = savedX + child.agbt;
		cursorY = baseY;
	}

	/// <summary>
	/// Sets width to target.eddl less the previous tab offset plus the new one. The offset changes
	/// only when the layout side and cellRef match, and tabPosition accumulates across the block:
	/// eddl 100, old offset 0, tabPosition 0.5, blow 20 gives offset 10 and width 110.
	/// </summary>
	protected Spacing2 ComputeTabAdvance(StyledElement block, NestedLevel level, LayoutNode layout, CellRef cellRef, ref int width, ref float tabPosition, ref int tabOffset)
	{
		Spacing2 target = level.Target;
		width = target.eddl - tabOffset;
		if ((layout == LayoutNode.Cell && target.eddm.ftxw == cellRef) || (layout == LayoutNode.Header && target.eddn.ftxw == cellRef))
		{
			tabPosition += ((layout == LayoutNode.Cell) ? target.eddm.ftxv : (-target.eddn.ftxv));
			tabOffset = (int)Math.Round(ClampCoordinate(block.blow * tabPosition));
		}
		width += tabOffset;
		return target;
	}

	protected virtual void OnBeforeRepeat()
	{
	}

	protected virtual void RewindCursor(int limit)
	{
		cursorX = limit - 10;
	}

	protected virtual void OnRepeatIteration(int childWidth)
	{
	}

	/// <summary>
	/// By default a marker advances the cursor by fogx and returns true, so the caller flushes
	/// pending text.
	/// </summary>
	protected virtual bool AdvanceMarker(ref Node2 node, int index, StyledElement block, int tabOffset, float tabPosition, int startX, ref int width)
	{
		cursorX += ((MarkerItem)node).fogx;
		return true;
	}

	/// <summary>
	/// The vertical counterpart of RenderSequence. cursorY first moves up by the block's height to
	/// its top, each item then pushes it down, and children start at startX plus their indent.
	/// </summary>
	protected void RenderSequenceLinear()
	{
		int tabOffset = 0;
		float tabPosition = 0f;
		StyledElement block = (StyledElement)currentNode;
		currentBlock = block;
		CellRef cellRef = block.bloy;
		LayoutNode layout = block.blox;
		depth++;
		if (depth > 0)
		{
			drawer.SaveState();
		}
		if (depth > maxDepth)
		{
			maxDepth = depth;
		}
		int startX = cursorX;
		cursorY -= block.agbu;
		int startY = cursorY;
		foreach (Node2 item in block.agby())
		{
			// A character placed directly in a vertical list is reported through output; the item
			// is then handled by its kind like any other.
			if (item is CharCell)
			{
				output.__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843641675));
			}
			int height = 0;
			int depthBelow = 0;
			int width = 0;
			int action = -1;
			switch (item.fach())
			{
			default:
				break;
			case NodeKind4.aouv:
			case NodeKind4.aouw:
			{
				StyledElement child = (StyledElement)item;
				// An empty child only adds its height and depth. A filled one is drawn on its
				// baseline, after which cursorY continues from that baseline plus the child's
				// depth.
				if (child.agby() == null || child.agby().Count == 0)
				{
					cursorY += child.agbu + child.agbv;
					break;
				}
				cursorY += child.agbu;
				SyncV();
				int savedH = drawer.GetH();
				int savedV = drawer.GetV();
				cursorX = startX + GetBlockIndent(child);
				currentNode = item;
				OnBlockEnter();
				if (child.fach() == NodeKind4.aouw)
				{
					RenderSequenceLinear();
				}
				else
				{
					RenderSequence();
				}
				currentNode = item;
				currentBlock = block;
				OnBlockExit();
				drawer.SetH(savedH);
				drawer.SetV(savedV);
				cursorY = savedV + child.agbv;
				cursorX = startX;
				break;
			}
			case NodeKind4.aouz:
				height = ((TripleValueNode)item).agbu;
				depthBelow = ((TripleValueNode)item).agbv;
				width = ((TripleValueNode)item).agbt;
				action = 0;
				break;
			case NodeKind4.aovl:
				parser.__n3498324ffef1b1520dff03e9((ElementBase14)item, inRepeat);
				break;
			// Same tab and leader rules as the horizontal case, applied to height. A rule child
			// takes its width from the child and has no depth. Box copies occupy height plus depth
			// each, with 10 of slack that is removed again at the end.
			case NodeKind4.aovh:
			{
				NestedLevel level = (NestedLevel)item;
				height = level.Target.eddl - tabOffset;
				if ((layout == LayoutNode.Cell && level.Target.eddm.ftxw == cellRef) || (layout == LayoutNode.Header && level.Target.eddn.ftxw == cellRef))
				{
					tabPosition += ((layout == LayoutNode.Cell) ? level.Target.eddm.ftxv : (-level.Target.eddn.ftxv));
					tabOffset = (int)Math.Round(ClampCoordinate(block.blow * tabPosition));
				}
				height += tabOffset;
				if (level.Level < 100)
				{
					action = 1;
					break;
				}
				BlockNode3 child = level.Child;
				if (child.fach() == NodeKind4.aouz)
				{
					width = child.agbt;
					depthBelow = 0;
					action = 0;
					break;
				}
				int childHeight = child.agbu + child.agbv;
				if (childHeight <= 0 || height <= 0)
				{
					action = 1;
					break;
				}
				height += 10;
				int limit = cursorY + height;
				int gap = 0;
				int count = height / childHeight;
				int remainder = height % childHeight;
				switch (level.Level)
				{
				case 100:
					int savedY = cursorY;
					cursorY = startY + childHeight * ((cursorY - startY) / childHeight);
					if (cursorY < savedY)
					{
						cursorY += childHeight;
					}
					break;
				case 101:
					cursorY += remainder / 2;
					break;
				default:
					gap = remainder / (count + 1);
					cursorY += (remainder - (count - 1) * gap) / 2;
					break;
				}
				while (cursorY + childHeight <= limit)
				{
					cursorX = startX + GetBlockIndent((StyledElement)child);
					SyncH();
					int savedH = drawer.GetH();
					cursorY += child.agbu;
					SyncV();
					int savedV = drawer.GetV();
					currentNode = child;
					bool wasInRepeat = inRepeat;
					inRepeat = true;
					OnBlockEnter();
					if (child.fach() == NodeKind4.aouw)
					{
						RenderSequenceLinear();
					}
					else
					{
						RenderSequence();
					}
					currentNode = child;
					currentBlock = block;
					OnBlockExit();
					inRepeat = wasInRepeat;
					drawer.SetV(savedV);
					drawer.SetH(savedH);
					cursorX = startX;
					// The next copy's top is the previous top (baseline minus height) plus
					// childHeight plus gap.
					cursorY = savedV - child.agbu + childHeight + gap;
				}
				cursorY = limit - 10;
				break;
			}
			case NodeKind4.aovi:
				cursorY += ((Gap)item).fank;
				break;
			}
			switch (action)
			{
			// cursorY moves past the rule before it is drawn, so the rule's bottom edge is the new
			// cursor position; an inherited width takes the block's width.
			case 0:
				if (width == BlockNode3.agbs)
				{
					width = block.agbt;
				}
				height += depthBelow;
				cursorY += height;
				if (height > 0 && width > 0)
				{
					OnLevelChanged(width);
					SyncH();
					SyncV();
					drawer.FillRule(height, width);
				}
				break;
			case 1:
				cursorY += height;
				break;
			}
		}
		if (depth > 0)
		{
			drawer.RestoreState();
		}
		depth--;
	}

	/// <summary>
	/// The horizontal shift for a child in a vertical list; by default it is the block's own blov.
	/// </summary>
	internal virtual int GetBlockIndent(StyledElement block)
	{
		return block.blov;
	}

	/// <summary>
	/// Unwinds levels left open, for example after an exception during a page. Inner levels restore
	/// state, and level 0 emits the page special and counts the page. With no pages only a message
	/// is written; otherwise the postamble gets the maxima, and the summary line adds a suffix when
	/// the count is not 1.
	/// </summary>
	internal void Finish(bool writeSummary)
	{
		while (depth > -1)
		{
			if (depth > 0)
			{
				drawer.RestoreState();
			}
			else
			{
				drawer.EmitSpecial();
				pageCount++;
			}
			depth--;
		}
		if (pageCount == 0)
		{
			output.GetWriter().aodg(StringTable5.Lookup(-843641530));
			return;
		}
		if (writeSummary)
		{
			output.dnlm();
			drawer.EndDocument(0, 1, 65536, output.dnex(), maxWidth, maxHeight, maxDepth, pageCount);
			drawer.IgnoreByteOperand(0, 2);
			output.GetWriter().aodg(StringTable5.Lookup(-843641508)).aodf(GetCell().GetLabelText())
				.aode(StringTable5.Lookup(-845040785))
				.aodk(pageCount)
				.aode(StringTable5.Lookup(-843645027) + ((pageCount != 1) ? StringTable5.Lookup(-844883802) : string.Empty))
				.aode(StringTable5.Lookup(-843641485));
		}
	}

	internal void ProcessUnsupported(aayh item)
	{
	}

	/// <summary>
	/// Only on the first page: creates the drawer over cellSlot, passes specialText when the parse
	/// is complete (resource text otherwise), and gives the cell the writer's aocg() key if it has
	/// none.
	/// </summary>
	protected virtual void InitializeDrawer()
	{
		if (pageCount == 0)
		{
			drawer = new DviRenderer(cellSlot);
			drawer.SetSpecialText(parser.IsComplete ? specialText : ResourceTextReader.ReadResourceText(parser));
			if (GetCell().GetKey() == null)
			{
				GetCell().SetKey(output.GetWriter().aocg());
			}
		}
	}

	protected virtual void OnDocumentBegin()
	{
	}

	protected virtual void FinishCell()
	{
		GetCell().Begin();
	}

	protected virtual void OnPageEnd()
	{
	}

	protected virtual void OnPageFinished()
	{
	}

	protected virtual void OnBlockEnter()
	{
	}

	protected virtual void OnBlockExit()
	{
	}

	protected virtual void OnMarker(ListLevelKind kind)
	{
	}

	/// <summary>
	/// MemberwiseClone makes a shallow copy, so the clone shares cellSlot, fontCache and the drawer
	/// with this instance; Initialize's SetCell therefore also replaces the cell seen by the
	/// original.
	/// </summary>
	internal PageRenderer8 CreateChild(ScriptParser context, Emitter3 emitter, GraphicElement3 cell)
	{
		PageRenderer8 child = (PageRenderer8)MemberwiseClone();
		child.Initialize(context, emitter, cell);
		return child;
	}

	/// <summary>
	/// Runs only when the font has no stream yet. Cached data is copied in by bhbr() key; otherwise
	/// the archive entry is fetched and cached, but only if it has a stream.
	/// </summary>
	private void LoadFontData(FieldInfo2 font)
	{
		if (font.bhbm().GetStream() == null)
		{
			if (fontCache.TryGetValue(font.bhbr(), out var cached))
			{
				font.bhbm().CopyFrom(cached);
				return;
			}
			ArchiveEntry entry = output.GetHelper().dfoo(font);
			if (entry.gugq() != null)
			{
				font.bhbm().LoadStream(entry.gugq());
				fontCache.Add(font.bhbr(), font.bhbm());
			}
		}
	}
}
