/*
 * Closes groups and builds boxes, inserts, discretionary blocks, accents and paragraph starts,
 * working on a stack of contexts whose signed Id (±1, ±102, ±203) selects how finished material is
 * stored. DispatchOpcode2 switches on the scanner's current frame and runs the closing step for
 * that kind of group. Box groups opened by EnterState are closed by ApplyCall, which packs the
 * children and passes the journal value saved at opening to ApplyValue, which stores, registers,
 * ships or attaches the box. The current box in atlm, the pending list in atks and the scanner's
 * journal slots are shared between these methods, so each opening push must be matched by the
 * closing pop that reads it.
 */
using System;
using System.Collections.Generic;

internal partial class ScriptParser : PathVisitorBase
{
	private void DispatchOpcode2()
	{
		// Each case undoes what was pushed when that frame was opened; any frame not listed falls
		// through to the internal error after the switch.
		switch (this.GetScanner().GetCurrentFrame())
		{
		case Frame.SimpleGroup:
			this.GetScanner().PopFrame();
			return;
		case Frame.BottomLevel:
			this.GetScanner().BeginMessage(StringTable5.Lookup(-843628513));
			this.GetScanner().AddHelpLine(StringTable5.Lookup(-843628500), true).AddHelpLine(StringTable5.Lookup(-843628325), false);
			this.GetScanner().EmitStatement();
			return;
		case Frame.SemiSimpleGroup:
		case Frame.MathShiftGroup:
		case Frame.MathLeftGroup:
			this.ParseTerm();
			return;
		case Frame.HboxGroup:
			this.ApplyCall(0);
			return;
		case Frame.AdjustedHboxGroup:
			// A fresh empty list is installed here; StoreValue appends whatever collects in it
			// after the packed box and then clears it.
			this.atks = new List<Node2>();
			this.ApplyCall(0);
			return;
		case Frame.VboxGroup:
			this.Flush4();
			this.ApplyCall(0);
			return;
		case Frame.VtopGroup:
			this.Flush4();
			this.ApplyCall(4);
			return;
		case Frame.InsertGroup:
		{
			this.Flush4();
			// The split and penalty settings are read before PopFrame and PopScope, while the
			// inner group's values are still in effect.
			Spacing2 spacing = this.GetScanner().GetSplitTopSkip();
			int x = this.GetScanner().GetSplitMaxDepth();
			int y = this.GetScanner().GetFloatingPenalty();
			this.GetScanner().PopFrame();
			this.GetScanner().SetJournalTop(this.GetScanner().GetJournalTop() - 1);
			ColumnResult result = this.GetTokenizer().PackVertical(this.Context.Children, 0, true);
			this.PopScope();
			// 255 is the value BeginNewAtom stores for a VerticalAdjust token, so a stored value
			// of 255 builds a plain ElementContainer and any other value builds a ContextRef that
			// carries the kind, total height plus depth and the saved settings.
			if (this.GetScanner().GetJournalValue(0) < 255)
			{
				ContextRef contextRef = new ContextRef();
				contextRef.SetKind((byte)this.GetScanner().GetJournalValue(0));
				contextRef.SetStartIndex(result.Height + result.Depth);
				contextRef.SetChildren(result.GetList());
				contextRef.SetWriter(spacing);
				contextRef.SetEndIndex(x);
				contextRef.SetCount(y);
				this.Context.Children.Add(contextRef);
			}
			else
			{
				ElementContainer container = new ElementContainer();
				container.SetChildren(result.GetList());
				this.Context.Children.Add(container);
			}
			result.Dispose();
			// BuildPage runs only once the context stack is empty after PopScope.
			if (this.contextStack.Count == 0)
			{
				this.GetCodeGenerator().BuildPage();
			}
			return;
		}
		case Frame.OutputGroup:
			this.GetCodeGenerator().ResumePageBuilder();
			return;
		case Frame.DiscGroup:
			this.GetScanner().PopFrame();
			this.CollectBlock();
			return;
		case Frame.AlignGroup:
			this.GetScanner().EmitLiteral(this.Token.Value);
			// The replacement token is 4095 plus ReadKey7(); it is reported and then inserted back
			// into the input.
			this.Token.Value = 4095 + this.GetScanner().ReadKey7();
			this.GetScanner().BeginMessage(StringTable5.Lookup(-843634581)).AppendPrefixed(StringTable5.Lookup(-844725653)).AppendText(StringTable5.Lookup(-843634564));
			this.GetScanner().AddHelpLine(StringTable5.Lookup(-843628399), true);
			this.GetScanner().EmitInsertedLiteral(this.Token.Value);
			return;
		case Frame.NoAlignGroup:
			this.Flush4();
			this.GetScanner().PopFrame();
			this.AlignPeek();
			return;
		case Frame.VcenterGroup:
		{
			this.Flush4();
			this.GetScanner().PopFrame();
			// Two journal entries are dropped here: slot 1 holds the packing size and slot 0
			// selects the packing flag when it equals 1.
			this.GetScanner().SetJournalTop(this.GetScanner().GetJournalTop() - 2);
			ColumnResult result2 = this.GetTokenizer().PackVertical(this.Context.Children, this.GetScanner().GetJournalValue(1), this.GetScanner().GetJournalValue(0) == 1);
			this.PopScope();
			TagNode vcenter = new TagNode(NodeKind4.VCenter, Kind.Normal);
			vcenter.SetFirstSlot(new ResourceHolder2(result2));
			this.Context.Children.Add(vcenter);
			return;
		}
		case Frame.MathChoiceGroup:
			this.BuildChoices();
			return;
		case Frame.MathGroup:
		{
			this.GetScanner().PopFrame();
			Emitter3 scanner = this.GetScanner();
			int num3 = scanner.GetJournalTop();
			scanner.SetJournalTop(num3 - 1);
			// num4 packs a child index and a slot number: for example 2053 gives index 2053 % 1024
			// = 5 and slot 2053 / 1024 = 2.
			int num4 = this.GetScanner().GetJournalValue(0);
			ItemListNode itemList = new ItemListNode(this.FinishMathList(null));
			TagNode tagNode = this.Context.Children[num4 % 1024] as TagNode;
			tagNode.SetSlot(num4 / 1024, itemList);
			// The two checks below apply only when the finished list holds exactly one item.
			if (itemList.GetItems().Count != 1)
			{
				return;
			}
			if (itemList.GetItems()[0].GetKind() == NodeKind4.Ordinary)
			{
				TagNode ordinary = itemList.GetItems()[0] as TagNode;
				// A lone Ordinary whose second and third slots both have math type 0 is unwrapped:
				// its first slot replaces the list, and the list is disposed.
				if ((int)ordinary.GetThirdSlot().GetMathType() == 0 && (int)ordinary.GetSecondSlot().GetMathType() == 0)
				{
					tagNode.SetSlot(num4 / 1024, ordinary.GetFirstSlot());
					itemList.Dispose();
				}
				return;
			}
			// A lone Accent replaces the last child when that child is an Ordinary whose first
			// slot is the slot just filled.
			if (itemList.GetItems()[0].GetKind() == NodeKind4.Accent && tagNode.GetSlot(num4 / 1024) == (this.Context.Children[this.Context.Children.Count - 1] as TagNode).GetFirstSlot() && this.Context.Children[this.Context.Children.Count - 1].GetKind() == NodeKind4.Ordinary)
			{
				this.Context.Children[this.Context.Children.Count - 1] = itemList.GetItems()[0];
			}
			return;
		}
		}
		this.GetScanner().ReportInternalError(StringTable5.Lookup(-843628203));
	}

	private void ParseTerm()
	{
		// The message gets a prefix chosen by frame, then five help lines, and the align state is
		// raised by one after the statement is emitted.
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843628188));
		switch (this.GetScanner().GetCurrentFrame())
		{
		case Frame.SemiSimpleGroup:
			this.GetScanner().GetWriter().AppendPrefixed(StringTable5.Lookup(-843649562));
			break;
		case Frame.MathShiftGroup:
			this.GetScanner().GetWriter().AppendPrefixed(StringTable5.Lookup(-844751169));
			break;
		case Frame.MathLeftGroup:
			this.GetScanner().GetWriter().AppendPrefixed(StringTable5.Lookup(-844726658));
			break;
		}
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843628281), true).AddHelpLine(StringTable5.Lookup(-843628090), false).AddHelpLine(StringTable5.Lookup(-843628156), false).AddHelpLine(StringTable5.Lookup(-843627966), false).AddHelpLine(StringTable5.Lookup(-843628031), false);
		this.GetScanner().EmitStatement();
		Emitter3 scanner = this.GetScanner();
		scanner.SetAlignState(scanner.GetAlignState() + 1);
	}

	protected virtual void FlushPending()
	{
		// Each setting is written back only when it differs from its default: looseness 0, hang
		// indent 0, hang after 1, and no Abez entry.
		if (this.GetScanner().GetLooseness() != 0)
		{
			this.GetScanner().SetIntFromEnumChanged(BoolDescriptorBase.Looseness, 0, false);
		}
		if (this.GetScanner().GetHangIndent() != 0)
		{
			this.GetScanner().SetIntFromItkChanged(RegistryEntry.Option17, 0, false);
		}
		if (this.GetScanner().GetHangAfter() != 1)
		{
			this.GetScanner().SetIntFromEnumChanged(BoolDescriptorBase.HangAfter, 1, false);
		}
		if (this.GetScanner().GetAbezAt() != null)
		{
			this.GetScanner().SetAbezChanged(this.GetScanner().ReadKey24(), null, false);
		}
	}

	private void ApplyValue(int value)
	{
		// Values are routed by range: below 1073741824 to StoreValue, below BaseErrorCode() to
		// StoreBoxRegister, equal to BaseErrorCode() to ShipOut, and above it to ApplyRelative.
		// The null check on atlm guards only the last two routes.
		if (value < 1073741824)
		{
			this.StoreValue(value);
			return;
		}
		if (value < this.BaseErrorCode())
		{
			this.StoreBoxRegister(value);
			return;
		}
		if (this.atlm == null)
		{
			return;
		}
		if (value == this.BaseErrorCode())
		{
			if (this.GetLinker() != null)
			{
				this.GetLinker().ShipOut(this.atlm);
			}
			return;
		}
		this.ApplyRelative(value);
	}

	protected virtual void StoreBoxRegister(int value)
	{
		// Two ranges of 256 are mapped onto one register number, with the flag telling them apart:
		// 1073741830 gives register 6 with flag false, and 1073742090 gives 1073742090 -
		// 1073741824 - 256 = 10 with flag true.
		int num = value < 1073742080 ? value - 1073741824 : value - 1073741824 - 256;
		this.GetScanner().SetFbjChanged(num, (StyledElement)this.atlm, value >= 1073742080);
	}

	private void StoreValue(int value)
	{
		if (this.atlm == null)
		{
			return;
		}
		((StyledElement)this.atlm).ShiftAmount = value;
		// In a vertical context (Id ±1) the box goes to the vertical list and is followed by any
		// pending atks items. BuildPage runs only for a positive Id. A ±102 context takes the box
		// directly and resets the cell low word to 1000. Any other context wraps the box in a
		// TagNode.
		if (System.Math.Abs(this.Context.Id) == 1)
		{
			this.AppendToVerticalList(this.atlm);
			if (this.atks != null)
			{
				this.Context.Children.AddRange(this.atks);
			}
			this.atks = null;
			if (this.Context.Id > 0)
			{
				this.GetCodeGenerator().BuildPage();
			}
			return;
		}
		if (System.Math.Abs(this.Context.Id) == 102)
		{
			this.Context.SetCellLowWord(1000);
			this.Context.Children.Add((Node2)this.atlm);
			return;
		}
		TagNode tagNode = new TagNode();
		tagNode.SetFirstSlot(new ResourceHolder2((StyledElement)this.atlm));
		this.Context.Children.Add(tagNode);
	}

	private void ApplyRelative(int value)
	{
		this.ParseLoop();
		// The next token must be a horizontal skip outside a vertical context or a vertical skip
		// inside one. Otherwise an error is reported, the token is put back and the box in atlm is
		// disposed.
		if ((this.Token.Command == TokenKind3.HorizontalSkip && System.Math.Abs(this.Context.Id) != 1) || (this.Token.Command == TokenKind3.VerticalSkip && System.Math.Abs(this.Context.Id) == 1))
		{
			this.EmitColorChange();
			NestedLevel nested = (NestedLevel)this.Context.Children[this.Context.Children.Count - 1];
			// EmitColorChange has just appended the NestedLevel, so the last child is the one to
			// configure; its level is value minus (NextErrorCode() - 100), so value
			// NextErrorCode() - 99 gives level 1.
			nested.Level = value - (this.NextErrorCode() - 100);
			nested.Child = this.atlm;
			return;
		}
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843627982));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843627816), true).AddHelpLine(StringTable5.Lookup(-843627878), false).AddHelpLine(StringTable5.Lookup(-843627695), false);
		this.GetScanner().EmitLiteralNoBreak(this.Token.Value);
		this.atlm.Dispose();
	}

	private void HandleInput(int value)
	{
		// Modifiers 0 to 3 produce a box immediately and fall through to ApplyValue. Any other
		// modifier opens a box group in EnterState, and ApplyValue runs later, when ApplyCall
		// closes that group.
		switch (this.Token.Modifier)
		{
		case '\0':
			this.ScanByte();
			// Modifier 0 takes the current instruction and clears it. Modifier 1 clones it and
			// leaves it in place.
			this.atlm = this.GetCurrentInstruction();
			this.SetCurrentInstruction(null);
			break;
		case '\u0001':
		{
			this.ScanByte();
			BlockNode3 current = this.GetCurrentInstruction();
			this.atlm = current == null ? null : (BlockNode3)current.Clone();
			break;
		}
		case '\u0002':
			this.HandleEndOfInput();
			break;
		case '\u0003':
			this.ReadSpan();
			break;
		default:
			this.EnterState(value);
			return;
		}
		this.ApplyValue(value);
	}

	private void HandleEndOfInput()
	{
		this.atlm = null;
		// An error is reported and atlm stays null in a ±203 context, or in an empty vertical
		// context with Id exactly 1.
		if (System.Math.Abs(this.Context.Id) == 203)
		{
			this.EmitFontSize();
			this.GetScanner().AddHelpLine(StringTable5.Lookup(-843627766), true).EmitStatement();
			return;
		}
		if (this.Context.Id == 1 && this.Context.Children.Count == 0)
		{
			this.EmitFontSize();
			this.GetScanner().AddHelpLine(StringTable5.Lookup(-843627727), true).AddHelpLine(StringTable5.Lookup(-843627536), false).EmitStatement();
			return;
		}
		if (this.Context.Children.Count == 0)
		{
			return;
		}
		int index = this.FindLastIndex();
		// Only a trailing StyledElement is taken; CollapseTrailing may still leave it in place.
		if (!(this.Context.Children[index] is StyledElement))
		{
			return;
		}
		this.CollapseTrailing(index);
	}

	protected int FindLastIndex()
	{
		return this.ComputeLastIndex();
	}

	protected virtual int ComputeLastIndex()
	{
		return this.Context.Children.Count - 1;
	}

	protected virtual void CollapseTrailing(int index)
	{
		// The walk skips over the items counted in each Block3's ReplaceCount. With children
		// [Block3(ReplaceCount 1), A, B], it jumps from 0 to 2 and removes B. With ReplaceCount 2,
		// the block's span ends on B, so B is kept. The do-while runs at least once, even for a
		// single child.
		int i = 0;
		do
		{
			int num = i;
			Block3 block = this.Context.Children[i] as Block3;
			if (block != null)
			{
				num += block.ReplaceCount;
				if (num == this.Context.Children.Count - 1)
				{
					return;
				}
			}
			i = num + 1;
		}
		while (i < this.Context.Children.Count - 1);
		this.atlm = (StyledElement)this.Context.Children[this.Context.Children.Count - 1];
		((StyledElement)this.atlm).ShiftAmount = 0;
		this.Context.Children.RemoveAt(this.Context.Children.Count - 1);
	}

	private void ReadSpan()
	{
		this.ScanByte();
		int num = this.GetStateIndex();
		// A missing keyword is reported but does not stop the scan; the dimension is still read.
		// Split receives the first scanned index and the state index as ScanDimension leaves it.
		if (!this.ScanKeyword(StringTable5.Lookup(-844683676)))
		{
			this.GetScanner().BeginMessage(StringTable5.Lookup(-843627612));
			this.GetScanner().AddHelpLine(StringTable5.Lookup(-843627592), true).AddHelpLine(StringTable5.Lookup(-843625359), false);
			this.GetScanner().EmitStatement();
		}
		this.ScanDimension();
		this.atlm = this.GetCodeGenerator().Split(num, this.GetStateIndex());
	}

	private void EnterState(int value)
	{
		// Modifier minus 4 chooses the group: 102 opens an hbox (an adjusted one when value <
		// 1073741824 in a ±1 context), 1 opens a vbox, and any other value opens a vtop and is
		// then treated as 1. For example, modifier 5 gives a vbox with Id -1.
		int num = this.Token.Modifier - 4;
		// The value is saved in journal slot 0 for ApplyCall to read back when the group closes.
		this.GetScanner().SetJournalValue(0, value);
		if (num == 102)
		{
			this.ScanSpec(value < 1073741824 && System.Math.Abs(this.Context.Id) == 1 ? Frame.AdjustedHboxGroup : Frame.HboxGroup, true);
		}
		else
		{
			this.ScanSpec(num == 1 ? Frame.VboxGroup : Frame.VtopGroup, true);
			if (num != 1)
			{
				num = 1;
			}
			this.FlushPending();
		}
		this.PushScope();
		// The negative Id marks the group as an inner box context: -1 for vertical and -102 for
		// horizontal.
		this.Context.Id = -num;
		if (num == 1)
		{
			this.Context.SetCellIndex(-65536000);
			if (this.GetScanner().GetEveryVbox() != null)
			{
				this.GetScanner().BeginTokenList(this.GetScanner().GetEveryVbox(), Action2.EveryVboxText);
			}
			return;
		}
		this.Context.SetCellLowWord(1000);
		if (this.GetScanner().GetEveryHbox() != null)
		{
			this.GetScanner().BeginTokenList(this.GetScanner().GetEveryHbox(), Action2.EveryHboxText);
		}
	}

	private void HandleInputValue(int value)
	{
		this.ParseLoop();
		if (this.Token.Command == TokenKind3.MakeBox)
		{
			this.HandleInput(value);
			return;
		}
		// Rule tokens are accepted only when value >= NextErrorCode(); they are scanned into atlm
		// and applied at once.
		if (value >= this.NextErrorCode() && (this.Token.Command == TokenKind3.HorizontalRule || this.Token.Command == TokenKind3.VerticalRule))
		{
			this.atlm = this.ScanRule(true);
			this.ApplyValue(value);
			return;
		}
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843625445));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625275), true).AddHelpLine(StringTable5.Lookup(-843625339), false).AddHelpLine(StringTable5.Lookup(-843625149), false);
		this.GetScanner().EmitLiteralNoBreak(this.Token.Value);
	}

	private void ApplyCall(byte mode)
	{
		// The box depth limit is read before PopFrame, and three journal entries are then
		// released: slot 2 holds the size, slot 1 selects the packing flag, and slot 0 holds the
		// value passed to ApplyValue.
		int num = this.GetScanner().GetBoxMaxDepth();
		this.GetScanner().PopFrame();
		Emitter3 scanner = this.GetScanner();
		scanner.SetJournalTop(scanner.GetJournalTop() - 3);
		if (this.Context.Id == -102)
		{
			this.atlm = this.GetTokenizer().PackHorizontal(this.Context.Children, this.GetScanner().GetJournalValue(2), this.GetScanner().GetJournalValue(1) == 1 ? Flag.Additional : Flag.Exactly);
		}
		else
		{
			StyledElement element = this.GetTokenizer().PackVerticalLimited(this.Context.Children, this.GetScanner().GetJournalValue(2), this.GetScanner().GetJournalValue(1) == 1, num);
			this.atlm = element;
			// For mode 4, the height becomes that of the first item when its kind is at most Rule
			// (0 otherwise), and the depth absorbs the difference. For example, height 10 and
			// depth 2 with a first item of height 4 give height 4 and depth 8, so the total of 12
			// is kept.
			if (mode == 4)
			{
				int height = 0;
				if (element.GetList().Count > 0 && element.GetList()[0].GetKind() <= NodeKind4.Rule)
				{
					height = ((StyledElement)element.GetList()[0]).Height;
				}
				this.atlm.Depth -= height - this.atlm.Height;
				this.atlm.Height = height;
			}
		}
		this.PopScope();
		this.ApplyValue(this.GetScanner().GetJournalValue(0));
	}

	private static byte ClampSixBit(int value)
	{
		if (value <= 0)
		{
			return 1;
		}
		if (value >= 63)
		{
			return 63;
		}
		return (byte)value;
	}

	private void BeginGroup(bool indented)
	{
		// The outer context's Tag is cleared before the paragraph skip is added and the new
		// context is pushed.
		this.Context.Tag = 0;
		if (this.Context.Id == 1 || this.Context.Children.Count > 0)
		{
			this.Context.Children.Add(NestedLevel.CreateNestedFromParent(this.GetScanner().GetParagraphSkip(), Mode3.ParagraphSkip));
		}
		this.PushScope();
		this.Context.Id = 102;
		this.Context.SetCellLowWord(1000);
		this.SetCurrentLanguage();
		this.Context.SetCellHighWord(this.GetExpressionBuilder().GetCurrentLanguage());
		// Tag packs both clamped hyphen minimums and the language: with left 2, right 3 and
		// language 0, (2*64+3)*65536 = 8585216.
		this.Context.Tag = (ClampSixBit(this.GetScanner().GetLeftHyphenMin()) * 64 + ClampSixBit(this.GetScanner().GetRightHyphenMin())) * 65536 + this.GetExpressionBuilder().GetCurrentLanguage();
		if (indented)
		{
			// An indented paragraph replaces any children of the new context with a single indent
			// element.
			this.Context.Children.Clear();
			this.Context.Children.Add(new IndentedElement(this.GetScanner().GetParagraphIndent()));
		}
		if (this.GetScanner().GetEveryParagraph() != null)
		{
			this.GetScanner().BeginTokenList(this.GetScanner().GetEveryParagraph(), Action2.EveryParagraphText);
		}
		// BuildPage runs when the stack holds one context after the push.
		if (this.contextStack.Count == 1)
		{
			this.GetCodeGenerator().BuildPage();
		}
	}

	private void AddTextNode()
	{
		if (this.Token.Modifier == 0)
		{
			return;
		}
		IndentedElement indented = new IndentedElement(this.GetScanner().GetParagraphIndent());
		if (System.Math.Abs(this.Context.Id) == 102)
		{
			this.Context.SetCellLowWord(1000);
		}
		this.Context.Children.Add(indented);
	}

	private void ProcessEndMarker()
	{
		// For a non-negative Id, the current token and the unused cell token are both put back
		// into the input, and the token type is marked as Inserted.
		if (this.Context.Id >= 0)
		{
			this.GetScanner().EmitLiteral(this.Token.Value);
			this.Token.Value = this.GetScanner().GetUnusedCellA();
			this.GetScanner().EmitLiteral(this.Token.Value);
			this.GetScanner().SetTokenType(Action2.Inserted);
			return;
		}
		if (this.Token.Command != TokenKind3.HorizontalRule)
		{
			this.EmitGroupStart();
			return;
		}
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843655344)).AppendPrefixed(StringTable5.Lookup(-843649656)).AppendText(StringTable5.Lookup(-843625209));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625179), true).AddHelpLine(StringTable5.Lookup(-843624998), false);
		this.GetScanner().EmitStatement();
	}

	internal void Flush4()
	{
		// Only a ±102 context with a positive Id is flushed: an empty one is just popped, and a
		// non-empty one is broken into lines. Parameters are then reset and the retry count is set
		// to 0.
		if (this.Context.Id != 102)
		{
			return;
		}
		if (this.Context.Children.Count == 0)
		{
			this.PopScope();
		}
		else
		{
			this.BreakLines(false);
		}
		this.Rewind();
		this.FlushPending();
		this.GetScanner().SetRetryCount(0);
	}

	private void BeginNewAtom()
	{
		// VerticalAdjust stores 255. A scanned number equal to 255 is reported and replaced by 0,
		// so 255 reaches the InsertGroup case only through VerticalAdjust.
		if (this.Token.Command == TokenKind3.VerticalAdjust)
		{
			this.SetStateIndex(255);
		}
		else
		{
			this.ScanByte();
			if (this.GetStateIndex() == 255)
			{
				this.GetScanner().BeginMessage(StringTable5.Lookup(-843625061)).AppendPrefixed(StringTable5.Lookup(-843661073)).AppendInt(255);
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625046), true);
				this.GetScanner().EmitStatement();
				this.SetStateIndex(0);
			}
		}
		// The value goes into slot 0 before the journal top is raised by one; the InsertGroup case
		// lowers the top again when the group closes.
		this.GetScanner().SetJournalValue(0, this.GetStateIndex());
		this.GetScanner().SetJournalTop(this.GetScanner().GetJournalTop() + 1);
		this.GetScanner().PushFrame(Frame.InsertGroup);
		this.ScanLeftBrace();
		this.FlushPending();
		this.PushScope();
		this.Context.Id = -1;
		this.Context.SetCellIndex(-65536000);
	}

	protected virtual void EmitListNode()
	{
		this.PrepareList(false, true);
		ListNode listNode = new ListNode();
		listNode.SetIndexes(this.Indexes);
		this.Context.Children.Add(listNode);
	}

	private void AddCharacterNode()
	{
		this.ScanInteger();
		this.Context.Children.Add(new IndexedOperation(this.GetStateIndex()));
		if (this.Context.Id == 1)
		{
			this.GetCodeGenerator().BuildPage();
		}
	}

	private void TryCloseBlock()
	{
		if (this.Context.Id == 1 && this.Context.Children.Count == 0)
		{
			// An empty vertical context is an error unless the modifier is '\n' and the last glue
			// is Spacing2.Empty. The help line is chosen by modifier: 11, other than '\n', or
			// '\n'.
			if (this.Token.Modifier != '\n' || !object.ReferenceEquals(this.GetCodeGenerator().GetLastGlue(), Spacing2.Empty))
			{
				this.EmitFontSize();
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843627727), true);
				if (this.Token.Modifier == 11)
				{
					this.GetScanner().AddHelpLine(StringTable5.Lookup(-843624858), false).EmitStatement();
					return;
				}
				if (this.Token.Modifier != '\n')
				{
					this.GetScanner().AddHelpLine(StringTable5.Lookup(-843624960), false).EmitStatement();
					return;
				}
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843624901), false).EmitStatement();
			}
			return;
		}
		// Only a last child whose kind equals the token modifier is removed, and the Block3 walk
		// keeps it when it ends a block's replacement span.
		if (this.Context.Children.Count == 0 || (int)this.Context.Children[this.Context.Children.Count - 1].GetKind() != this.Token.Modifier)
		{
			return;
		}
		int i = 0;
		do
		{
			int num = i;
			Block3 block = this.Context.Children[i] as Block3;
			if (block != null)
			{
				num += block.ReplaceCount;
				if (num == this.Context.Children.Count - 1)
				{
					return;
				}
			}
			i = num + 1;
		}
		while (i < this.Context.Children.Count - 1);
		this.Context.Children[this.Context.Children.Count - 1].Dispose();
		this.Context.Children.RemoveAt(this.Context.Children.Count - 1);
	}

	protected bool IsValidAtom(StyledElement sr)
	{
		if (sr == null)
		{
			return false;
		}
		// Null is rejected silently. A ±203 context rejects every box, a ±1 context accepts only a
		// ColumnResult, and a ±102 context accepts only an IndentedElement. Each rejection is
		// reported before false is returned.
		if (System.Math.Abs(this.Context.Id) != 203 && (System.Math.Abs(this.Context.Id) != 1 || sr is ColumnResult) && (System.Math.Abs(this.Context.Id) != 102 || sr is IndentedElement))
		{
			return true;
		}
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843624732));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843624822), true).AddHelpLine(StringTable5.Lookup(-843624784), false).AddHelpLine(StringTable5.Lookup(-843624577), false);
		this.GetScanner().EmitStatement();
		return false;
	}

	private void AddReference()
	{
		if (this.Context.Children.Count == 0)
		{
			return;
		}
		CharCell charCell;
		// The correction is looked up for a trailing CharCell or the character inside a trailing
		// ArrayNode2; any other last child adds nothing.
		if (this.Context.Children[this.Context.Children.Count - 1] is CharCell)
		{
			charCell = (CharCell)this.Context.Children[this.Context.Children.Count - 1];
		}
		else if (this.Context.Children[this.Context.Children.Count - 1] is ArrayNode2)
		{
			charCell = ((ArrayNode2)this.Context.Children[this.Context.Children.Count - 1]).Character;
		}
		else
		{
			return;
		}
		FontFile fontFile = this.GetScanner().GetHelper().GetFontInfo(charCell.Index).GetFont();
		byte italicIndex = fontFile.FindGlyph(charCell.Symbol).GetItalicIndex();
		this.Context.Children.Add(new Gap(fontFile.GetExtraClassIndex(italicIndex), Category.Explicit));
	}

	private void BeginBlock()
	{
		Block3 block = new Block3();
		this.Context.Children.Add(block);
		// Modifier 1 fills PreBreak with the font's hyphen character, only when it lies in 0..255,
		// and opens no group. Any other modifier opens the first of three DiscGroup groups, with
		// journal slot -1 set to 0.
		if (this.Token.Modifier == 1)
		{
			int num = this.GetScanner().GetHelper().GetFontInfo(this.GetScanner().ReadKeyOfHp()).GetHyphenChar();
			if (num >= 0 && num < 256)
			{
				block.PreBreak.Add(this.GetScanner().GetHelper().CreateCharCell(this.GetScanner().ReadKeyOfHp(), (char)num));
			}
			return;
		}
		this.GetScanner().SetJournalTop(this.GetScanner().GetJournalTop() + 1);
		this.GetScanner().SetJournalValue(-1, 0);
		this.GetScanner().PushFrame(Frame.DiscGroup);
		this.ScanLeftBrace();
		this.PushScope();
		this.Context.Id = -102;
		this.Context.SetCellLowWord(1000);
	}

	private void LayoutAtom()
	{
		this.ScanCharNumber();
		int fontKey = this.GetScanner().ReadKeyOfHp();
		FieldInfo2 fontInfo = this.GetScanner().GetHelper().GetFontInfo(fontKey);
		Node2 node = this.GetScanner().GetHelper().CreateCharCell(fontKey, (char)this.GetStateIndex());
		// If no cell can be made for the first character, nothing is added.
		if (node == null)
		{
			return;
		}
		int num2 = fontInfo.GetFont().GetMetric5();
		float num3 = (float)fontInfo.GetFont().GetMetric1() / 65536f;
		byte widthIndex = fontInfo.GetFont().FindGlyph(((CharCell)node).Symbol).GetWidthIndex();
		int num = fontInfo.GetFont().GetLeftClassIndex(widthIndex);
		// DoAssignments may change the current font, so the font key is read again before the
		// second character is built.
		this.DoAssignments();
		CharCell charCell = null;
		fontKey = this.GetScanner().ReadKeyOfHp();
		fontInfo = this.GetScanner().GetHelper().GetFontInfo(fontKey);
		if (this.Token.Command == TokenKind3.Letter || this.Token.Command == TokenKind3.OtherChar || this.Token.Command == TokenKind3.CharGiven)
		{
			charCell = this.GetScanner().GetHelper().CreateCharCell(fontKey, this.Token.Modifier);
		}
		else if (this.Token.Command == TokenKind3.CharNumber)
		{
			this.ScanCharNumber();
			charCell = this.GetScanner().GetHelper().CreateCharCell(fontKey, (char)this.GetStateIndex());
		}
		else
		{
			this.GetScanner().EmitLiteral(this.Token.Value);
		}
		if (charCell != null)
		{
			float num4 = (float)fontInfo.GetFont().GetMetric1() / 65536f;
			CharInfo2 charInfo = fontInfo.GetFont().FindGlyph(charCell.Symbol);
			widthIndex = charInfo.GetWidthIndex();
			int num5 = fontInfo.GetFont().GetLeftClassIndex(widthIndex);
			byte heightIndex = charInfo.GetHeightIndex();
			int num6 = fontInfo.GetFont().GetRightClassIndex(heightIndex);
			// When the two metric values differ, the first node is boxed and shifted by num2 -
			// num6.
			if (num6 != num2)
			{
				List<Node2> list = new List<Node2>();
				list.Add(node);
				node = this.GetTokenizer().PackHorizontal(list, 0, Flag.Additional);
				((IndentedElement)node).ShiftAmount = num2 - num6;
			}
			// The two gaps around the boxed node add up to -num. For example, with num 10, num5 20
			// and num2*num3 equal to num6*num4, num7 = round(5) = 5, giving gaps 5 and -15.
			int num7 = (int)Math.Round((double)((float)(num5 - num) / 2f + (float)num6 * num4 - (float)num2 * num3));
			this.Context.Children.Add(new Gap(num7, Category.AccentKern));
			this.Context.Children.Add(node);
			this.Context.Children.Add(new Gap(-num - num7, Category.AccentKern));
			node = charCell;
		}
		this.Context.Children.Add(node);
		this.Context.SetCellLowWord(1000);
	}

	private void HandleMarkerShift()
	{
		// An align state of magnitude above 2 is only reported. Otherwise the token is put back
		// and a replacement is inserted: a negative state is raised by one and gets value 379, and
		// any other state is lowered by one and gets value 637.
		if (System.Math.Abs(this.GetScanner().GetAlignState()) > 2)
		{
			this.GetScanner().BeginMessage(StringTable5.Lookup(-843624672)).AppendInstruction(this.Token);
			if (this.Token.Value == 1062)
			{
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843624641), true).AddHelpLine(StringTable5.Lookup(-843624463), false).AddHelpLine(StringTable5.Lookup(-843624536), false).AddHelpLine(StringTable5.Lookup(-843626387), false).AddHelpLine(StringTable5.Lookup(-843626462), false).AddHelpLine(StringTable5.Lookup(-843626265), false);
			}
			else
			{
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843624641), true).AddHelpLine(StringTable5.Lookup(-843626329), false).AddHelpLine(StringTable5.Lookup(-843626387), false).AddHelpLine(StringTable5.Lookup(-843626462), false).AddHelpLine(StringTable5.Lookup(-843626265), false);
			}
			this.GetScanner().EmitStatement();
			return;
		}
		this.GetScanner().EmitLiteral(this.Token.Value);
		if (this.GetScanner().GetAlignState() < 0)
		{
			this.GetScanner().BeginMessage(StringTable5.Lookup(-843633710));
			this.GetScanner().SetAlignState(this.GetScanner().GetAlignState() + 1);
			this.Token.Value = 379;
		}
		else
		{
			this.GetScanner().BeginMessage(StringTable5.Lookup(-843626137));
			this.GetScanner().SetAlignState(this.GetScanner().GetAlignState() - 1);
			this.Token.Value = 637;
		}
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843626114), true).AddHelpLine(StringTable5.Lookup(-843626198), false).AddHelpLine(StringTable5.Lookup(-843626009), false);
		this.GetScanner().EmitInsertedLiteral(this.Token.Value);
	}

	private void CommitModeA()
	{
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843624672)).AppendPrefixed(StringTable5.Lookup(-843649419));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843626091), true).AddHelpLine(StringTable5.Lookup(-843625920), false);
		this.GetScanner().EmitStatement();
	}

	private void CommitModeB()
	{
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843624672)).AppendPrefixed(StringTable5.Lookup(-843649481));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625864), true).AddHelpLine(StringTable5.Lookup(-843625920), false);
		this.GetScanner().EmitStatement();
	}

	private void FinishStatement()
	{
		this.GetScanner().CheckTrailing();
		// Outside an alignment group this starts a group. Inside one, the paragraph is flushed,
		// and the row is finished when FinishColumn returns true.
		if (this.GetScanner().GetCurrentFrame() != Frame.AlignGroup)
		{
			this.EmitGroupStart();
			return;
		}
		this.Flush4();
		if (this.FinishColumn())
		{
			this.FinishRow();
		}
	}

	private void CommitModeC()
	{
		this.GetScanner().BeginMessage(StringTable5.Lookup(-843656762)).AppendPrefixed(StringTable5.Lookup(-843652267));
		this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625927), true);
		this.GetScanner().EmitStatement();
	}

	private void CollectBlock()
	{
		int i = 0;
		int num = 0;
		// Children are counted while they are characters, kind at most Rule, Kern or Ligature. The
		// first other child is reported, rendered together with everything after it, and then
		// removed.
		while (i < this.Context.Children.Count)
		{
			Node2 node = this.Context.Children[i];
			if (node is CharCell || node.GetKind() <= NodeKind4.Rule || node.GetKind() == NodeKind4.Kern || node.GetKind() == NodeKind4.Ligature)
			{
				i++;
				num++;
			}
			else
			{
				this.GetScanner().BeginMessage(StringTable5.Lookup(-843625744));
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625826), true);
				this.GetScanner().EmitStatement();
				this.GetScanner().SaveOutputMode();
				List<Node2> list = new List<Node2>(this.Context.Children.GetRange(i, this.Context.Children.Count - i));
				this.GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843625647)).Render(list);
				this.GetScanner().RestoreOutputMode(true);
				Node2.FlushList(list);
				this.Context.Children.RemoveRange(i, this.Context.Children.Count - i);
				break;
			}
		}
		List<Node2> children = this.Context.Children;
		this.PopScope();
		i = this.Context.Children.Count - 1;
		// Journal slot -1 counts the three groups: 0 fills PreBreak, 1 fills PostBreak, and 2
		// appends the replacement and ends. After cases 0 and 1 the count is raised and the next
		// DiscGroup is opened.
		switch (this.GetScanner().GetJournalValue(-1))
		{
		// i still points at the Block3, because it was taken before any replacement items were
		// appended.
		case 0:
			(this.Context.Children[i] as Block3).PreBreak = children;
			break;
		case 1:
			(this.Context.Children[i] as Block3).PostBreak = children;
			break;
		case 2:
			// In a ±203 context a non-empty replacement is reported and discarded, leaving a count
			// of 0.
			if (num > 0 && System.Math.Abs(this.Context.Id) == 203)
			{
				this.GetScanner().BeginMessage(StringTable5.Lookup(-843625707)).AppendPrefixed(StringTable5.Lookup(-843658806));
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843625695), true).AddHelpLine(StringTable5.Lookup(-843625500), false);
				Node2.FlushList(children);
				num = 0;
				this.GetScanner().EmitStatement();
			}
			else
			{
				this.Context.Children.AddRange(children);
			}
			// A count above 255 is reported and ReplaceCount is left unset.
			if (num <= 255)
			{
				(this.Context.Children[i] as Block3).ReplaceCount = num;
			}
			else
			{
				this.GetScanner().BeginMessage(StringTable5.Lookup(-843625564));
				this.GetScanner().AddHelpLine(StringTable5.Lookup(-843623345), true).AddHelpLine(StringTable5.Lookup(-843623418), false);
				this.GetScanner().EmitStatement();
			}
			this.GetScanner().SetJournalTop(this.GetScanner().GetJournalTop() - 1);
			return;
		}
		this.GetScanner().SetJournalValue(-1, this.GetScanner().GetJournalValue(-1) + 1);
		this.GetScanner().PushFrame(Frame.DiscGroup);
		this.ScanLeftBrace();
		this.PushScope();
		this.Context.Id = -102;
		this.Context.SetCellLowWord(1000);
	}

	protected void EnterMode(Frame frame)
	{
		this.PushScope();
		// The math context starts with Id -203 and a null inner Context.
		this.Context.Id = -203;
		this.Context.Context = null;
		this.GetScanner().PushFrame(frame);
	}

	private void EnterEndMode()
	{
		this.EnterMode(Frame.MathShiftGroup);
		// The current family is set to -1 before the every-math token list starts.
		this.GetScanner().SetIntFromEnumChanged(BoolDescriptorBase.CurrentFamily, -1, false);
		if (this.GetScanner().GetEveryMath() != null)
		{
			this.GetScanner().BeginTokenList(this.GetScanner().GetEveryMath(), Action2.EveryMathText);
		}
	}

	/// <summary>
	/// Empty hook that derived classes may override.
	/// </summary>
	protected virtual void OnFinished()
	{
	}
}
