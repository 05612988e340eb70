/*
 * Parses and evaluates formula operands and arithmetic expressions on top of ExpressionParser4,
 * and rebuilds the node lists the parser produces. Most operand readers leave their result in the
 * shared depth (integer), section (placement) and frame (operand kind) state through SetDepth,
 * SetSection and SetFrame, and callers read it back from there. Register indices up to 255 use
 * direct slots, while larger indices go through the scanner's Reporter.FindResource, keyed by
 * operand kind. EvaluateExpression runs an iterative precedence evaluator over EvalFrame objects,
 * with frameStack standing in for recursion on parenthesised subexpressions. The labels stack,
 * flagByte and pendingCount are shared by FilterItems, RewriteRange, GetItemIndex and AdjustIndex
 * while marker nodes are matched and rewritten.
 */
using System;
using System.Collections.Generic;

internal partial class FormulaCompiler : ExpressionParser4
{
	/// <summary>
	/// Working node list. CommitNodes and TakePendingList hand it off and set it to null, and
	/// ResetNodes or ResetPageNodes must supply a fresh list before it is used again.
	/// </summary>
	private List<ResourceBase2> nodes;
	/// <summary>
	/// Counts active EvaluateExpression calls. From 100 upward a diagnostic is written, but
	/// evaluation still continues.
	/// </summary>
	private int nestingDepth = 0;
	/// <summary>
	/// Holds the outer EvalFrames while a parenthesised subexpression is evaluated. A frame is
	/// popped when its inner expression ends, so the stack is empty again when the outermost
	/// expression completes.
	/// </summary>
	private Stack<FormulaCompiler.EvalFrame> frameStack = new Stack<FormulaCompiler.EvalFrame>();
	/// <summary>
	/// Per-slot node lists. GetSlotList creates them on first access, and ClearOperands drops them
	/// all.
	/// </summary>
	private Dictionary<NodeSlot, List<ResourceBase2>> slotLists = new Dictionary<NodeSlot, List<ResourceBase2>>();
	/// <summary>
	/// Used as a stack: entries are added and removed only at the end. AdjustIndex empties it when
	/// the scanner has depth.
	/// </summary>
	private List<ColumnSpec> labels = new List<ColumnSpec>();
	/// <summary>
	/// Counts closing markers that RewriteRange could not match. AdjustIndex turns a nonzero count
	/// into the index 1073741823 and then resets it to zero.
	/// </summary>
	private int pendingCount = 0;
	/// <summary>
	/// Kept at 0 or 1. BuildOperands sets it to 1, RewriteRange flips it, GetItemIndex restores it
	/// from a RangeCounter, and AdjustIndex clears it.
	/// </summary>
	private byte flagByte = 0;

	/// <summary>
	/// All constructors only forward their arguments to the matching base constructor.
	/// </summary>
	protected FormulaCompiler(TextPair3 p, GraphicsElement2 q, ContextSettings r) : base(p, q, r)
	{
	}

	public FormulaCompiler(GraphicsElement2 p, ContextSettings q)
			: base(p, q)
	{
	}

	public FormulaCompiler(string p, GraphicsElement2 q, ContextSettings r)
			: base(p, q, r)
	{
	}

	public FormulaCompiler(System.IO.Stream p, GraphicsElement2 q, ContextSettings r)
			: base(p, q, r)
	{
	}

	/// <summary>
	/// Each factory override returns a new instance on every call, so no collaborator object is
	/// shared between calls.
	/// </summary>
	protected override IScanner CreateTokenizer()
	{
		IScanner a;
		a = new HuffmanTreeCoder();
		return a;
	}

	protected override FlowAdjuster CreateScanner()
	{
		FlowAdjuster a;
		a = new ItemCollector5();
		return a;
	}

	protected override Emitter CreateEmitter()
	{
		Emitter a;
		a = new ByteStateMachine();
		return a;
	}

	protected override Binder CreateBinder()
	{
		Binder a;
		a = new InlineLayoutHandler();
		return a;
	}

	protected override ParagraphLayout5 CreateLayout()
	{
		ParagraphLayout5 a;
		a = new ChunkLoader();
		return a;
	}

	/// <summary>
	/// Number of ErrorCorrupt errors recorded by the scanner. ReportOpenSection and OnFlag do
	/// nothing unless this is positive.
	/// </summary>
	private int CountCorruptErrors()
	{
		int a;
		a = GetScanner().GetErrorCount(ErrorCatalog2.ErrorCorrupt);
		return a;
	}

	private int CountUnclosedErrors()
	{
		int a;
		a = GetScanner().GetErrorCount(ErrorCatalog2.ErrorUnclosed);
		return a;
	}

	/// <summary>
	/// Body nodes live in slot 2 and else nodes in slot 3. The getters create and store an empty
	/// list when none is present, and the setters replace the stored list outright.
	/// </summary>
	internal List<ResourceBase2> GetBodyNodes()
	{
		List<ResourceBase2> a;
		a = GetSlotList((NodeSlot)2);
		return a;
	}

	internal void SetBodyNodes(List<ResourceBase2> p)
	{
		slotLists[(NodeSlot)2] = p;
	}

	internal List<ResourceBase2> GetElseNodes()
	{
		List<ResourceBase2> a;
		a = GetSlotList((NodeSlot)3);
		return a;
	}

	internal void SetElseNodes(List<ResourceBase2> p)
	{
		slotLists[(NodeSlot)3] = p;
	}

	/// <summary>
	/// These two fixed codes are passed to WriteSwitch by ProcessEscape when the escape character
	/// is 4.
	/// </summary>
	internal override int GetFirstCodeKind()
	{
		return 1073807360;
	}

	internal override int GetSecondCodeKind()
	{
		return 1073807361;
	}

	internal List<ColumnSpec> GetLabels()
	{
		List<ColumnSpec> a;
		a = labels;
		return a;
	}

	internal int GetPendingCount()
	{
		int a;
		a = pendingCount;
		return a;
	}

	internal void SetPendingCount(int p)
	{
		pendingCount = p;
	}

	internal byte GetFlagByte()
	{
		byte a;
		a = flagByte;
		return a;
	}

	internal void SetFlagByte(byte p)
	{
		flagByte = p;
	}

	/// <summary>
	/// Returns the opposite of flagByte: 0 gives 1 and 1 gives 0. RewriteRange relies on this to
	/// toggle the flag between nested ranges.
	/// </summary>
	internal byte GetFlippedFlag()
	{
		byte a;
		a = (byte)(1 - flagByte);
		return a;
	}

	internal List<ResourceBase2> GetNodes()
	{
		List<ResourceBase2> a;
		a = nodes;
		return a;
	}

	internal void SetNodes(List<ResourceBase2> p)
	{
		nodes = p;
	}

	/// <summary>
	/// Cells below 256 are read by the base class. Higher indices are looked up as kind-4 resources
	/// without creating one, and a missing resource yields null. The cast to short keeps the index
	/// only while it is at most 32767.
	/// </summary>
	internal override StyledElement2 ReadCell(int p)
	{
		bool a;
		a = p < 256;
		StyledElement2 b;
		if (a)
		{
			b = base.ReadCell(p);
		}
		else
		{
			StreamNode c;
			c = GetScanner().Reporter.FindResource((OperandKind2)4, (short)p, false);
			if (c == null)
			{
				b = null;
			}
			else
			{
				b = ((ResourceReference)(object)c.GetStream()).GetReference();
			}
		}

		return b;
	}

	/// <summary>
	/// Unlike ReadCell, the index here comes from the current depth and not from a parameter. At
	/// 256 and above the write goes to a resource.
	/// </summary>
	internal override void WriteCell(StyledElement2 p)
	{
		bool a;
		a = GetDepth() < 256;
		if (a)
		{
			base.WriteCell(p);
		}
		else
		{
			WriteCellResource(p);
		}
	}

	/// <summary>
	/// When no kind-4 resource exists for the index, the value is dropped without any report,
	/// because lookup is called with create set to false.
	/// </summary>
	private void WriteCellResource(StyledElement2 p)
	{
		StreamNode a;
		a = GetScanner().Reporter.FindResource((OperandKind2)4, (short)GetDepth(), false);
		bool b;
		b = a != null;
		if (b)
		{
			((ResourceReference)(object)a.GetStream()).SetReference(p);
		}
	}

	protected override bool IsOperandKind()
	{
		bool a;
		// Narrows the base test to characters 0 through 4.
		a = base.IsOperandKind() && currentState.currentChar < 5;
		return a;
	}

	/// <summary>
	/// Writes a report only when corrupt errors exist and the token type is 105 or 106. The number
	/// written is the count of scopes, plus one for type 105; for example, with 3 scopes type 105
	/// writes 4 and type 106 writes 3.
	/// </summary>
	protected override void ReportOpenSection()
	{
		bool a;
		a = CountCorruptErrors() <= 0 || (int)currentState.tokenType < 105 || (int)currentState.tokenType > 106;
		if (a)
		{
		}
		else
		{
			GetScanner().GetWriter().Write(StringDecoder2.GetString(1580445852));
			bool b;
			b = currentState.tokenType == (TokenKind3)106;
			if (b)
			{
				GetScanner().GetWriter().WriteToken((TokenKind3)105, GetScanner().GetScopeKey(), (List<int>)null).WriteChar(' ');
			}
			GetScanner().GetWriter().Write(StringDecoder2.GetString(1579637136)).WriteNumber(GetScanner().ListScopes().Count + (currentState.tokenType == (TokenKind3)106 ? 0 : 1)).WriteChar(')');
			GetScanner().GetWriter().WriteLocation(currentState.tokenType == (TokenKind3)106 ? GetScanner().GetScopeValue() : GetScanner().CurrentLine);
		}
	}

	/// <summary>
	/// Called at the end of an input line. CurrentLine is advanced first so that the rest of the
	/// method sees the new line number.
	/// </summary>
	protected override int HandleClosingBracket()
	{
		GetScanner().CurrentLine++;
		int a;
		bool b;
		// If no close is already pending, the method tries to fetch more input: from the queue
		// when the frame state is 1 to 19, and otherwise from the reader.
		b = !IsPendingClose();
		if (b)
		{
			bool c, d, e, f, g;
			c = GetScanner().GetFrameState() > 0 && !(GetScanner().GetFrameState() > 19);
			if (c)
			{
				d = GetScanner().TryDequeue();
				if (d)
				{
					TrimTrailingSpace();
				}
				else
				{
					// When input is exhausted, the list in slot 10 is queued once, guarded by the
					// scanner flag, and -1 is returned so the caller resumes reading. Only when
					// this fallback has been used or is absent does the close become pending.
					e = GetScanner().GetListSlot10() != null && !GetScanner().GetFlag();
					if (e)
					{
						GetScanner().SetFlag(true);
						GetScanner().QueueItems(GetScanner().GetListSlot10(), (ActionCode)15);
						return -1;
					}
					SetPendingClose(true);
				}
			}
			else
			{
				f = GetScanner().TryReadFromReader(true);
				if (f)
				{
					TrimTrailingSpace();
				}
				else
				{
					g = GetScanner().GetListSlot10() != null && !GetScanner().GetFlag();
					if (g)
					{
						GetScanner().SetFlag(true);
						GetScanner().QueueItems(GetScanner().GetListSlot10(), (ActionCode)15);
						return -1;
					}
					SetPendingClose(true);
				}
			}
		}

		bool h;
		h = IsPendingClose();
		// A pending close writes out the open scopes and closes the frame. The ')' and the indent
		// decrement happen only for frame state 0 or 19 and above. The close flag is cleared
		// before the current token is dispatched.
		if (h)
		{
			GetScanner().WriteScopes();
			bool i;
			i = GetScanner().GetFrameState() == 0 || !(GetScanner().GetFrameState() < 19);
			if (i)
			{
				GetScanner().GetWriter().WriteChar(')');
				GetScanner().PendingIndent--;
			}
			SetPendingClose(false);
			bool j;
			j = GetScanner().GetFrameNumber() > 0;
			if (j)
			{
				GetScanner().CloseFrame();
			}
			DispatchToken(currentState);
			a = -1;
		}
		else
		{
			// With no close pending, the method either pulls the frame end back by one or appends
			// a default line. It then resets the frame limit and returns -3.
			bool k;
			k = HasInvalidCharacter();
			if (k)
			{
				ScriptDecompiler w;
				w = GetScanner();
				int l;
				l = w.GetFrameEnd();
				w.SetFrameEnd(l - 1);
			}
			else
			{
				GetScanner().AppendDefaultLine();
			}

			GetScanner().SetFrameLimit(0);
			a = -3;
		}

		return a;
	}

	protected override bool ShouldStop()
	{
		bool a;
		// The value 3585 checked here is the same value that OnAttach inserts at the head of
		// codeBuffer.
		a = currentState.tokenArgs.Count > 0 && currentState.tokenArgs[0] == 3585;
		return a;
	}

	/// <summary>
	/// Only p equal to 1 reads a token. A type-105 token whose character is not 16 has 32 added to
	/// its character (3 becomes 35), and false is returned. Any other token produces a diagnostic
	/// that includes the token, and the result is true.
	/// </summary>
	protected override bool CanSkip(int p)
	{
		bool d, e;
		if (p != 1)
		{
			e = true;
		}
		else
		{
			ReadToken();
			d = currentState.tokenType == (TokenKind3)105 && !(currentState.currentChar == 16);
			if (d)
			{
				currentState.currentChar = (char)(currentState.currentChar + 32);
				e = false;
			}
			else
			{
				GetScanner().BeginStatement(StringDecoder2.GetString(1579637158)).WriteLabel(StringDecoder2.GetString(1579636812)).Write(StringDecoder2.GetString(1579636803)).WriteToken(currentState).WriteChar('\'');
				GetScanner().AddLine(StringDecoder2.GetString(1579636818), true);
				GetScanner().PushValueLine(currentState.tokenValue);
				e = true;
			}
		}

		return e;
	}

	/// <summary>
	/// Only character 2 has an effect: a braced section is read and emitted.
	/// </summary>
	protected override void OnEnterBlock()
	{
		int b;
		b = currentState.currentChar;
		if (b != 2)
		{
		}
		else
		{
			EmitBracedSection();
		}
	}

	/// <summary>
	/// Reads the braced group into the positions list and renders it as text, with Indentation
	/// temporarily set to 21. The buffer must be cleared before WriteCodes, or older text would be
	/// included. The rendered string is pushed together with the current count of unclosed errors.
	/// </summary>
	private void EmitBracedSection()
	{
		ReadBracedSection();
		OutputMode a;
		a = GetScanner().Indentation;
		GetScanner().Indentation = (OutputMode)21;
		GetScanner().GetWriter().GetBuffer().Length = 0;
		GetScanner().GetWriter().WriteCodes(GetPositions());
		GetScanner().Indentation = a;
		GetScanner().PushSplit(GetScanner().GetWriter().GetBuffer().ToString(), CountUnclosedErrors());
	}

	/// <summary>
	/// p % 5 selects the list within the stored group, and p of 5 or more means an index operand
	/// follows. For example, p = 7 reads an index and uses list key 2. If the index is 0 or p is
	/// below 5, the base implementation handles the group.
	/// </summary>
	protected override void EmitGroup(GroupKey p)
	{
		StreamNode item;
		List<int> codes;
		int num2;
		num2 = (int)p % 5;
		bool num3;
		num3 = (int)p >= 5;
		if (num3)
		{
			EnsureSmallOperand();
		}
		else
		{
			SetDepth(0);
		}

		bool num4;
		num4 = GetDepth() == 0;
		if (num4)
		{
			base.EmitGroup(p);
		}
		else
		{
			item = GetScanner().Reporter.FindResource((OperandKind2)6, (short)GetDepth(), false);
			bool num5;
			num5 = item == null;
			// If no kind-6 resource exists, or it has no list for this key, nothing is queued.
			if (!num5)
			{
				codes = ((IntListStore)(object)item.GetStream()).GetList((GroupKey)num2);
				bool num6;
				num6 = codes != null;
				if (num6)
				{
					GetScanner().QueueItems(codes, (ActionCode)14);
				}
			}
		}
	}

	/// <summary>
	/// Feeds tokens to OnTextToken until one with type 100 or lower arrives, or one of types 111 to
	/// 114 for which ShouldStop holds. The stopping token is left in currentState.
	/// </summary>
	protected override void SkipStep()
	{
		for (;;)
		{
			ReadToken();
			bool a;
			a = (int)currentState.tokenType <= 100;
			if (a)
			{
				break;
			}

			bool b;
			b = (int)currentState.tokenType >= 111 && (int)currentState.tokenType < 115 && ShouldStop();
			if (b)
			{
				break;
			}

			OnTextToken();
		}
	}

	/// <summary>
	/// Chooses a handler by token type and then by character code. Each handler leaves its result
	/// in depth or section, and sets the frame to the operand kind of that result, before
	/// FinishOpcode runs. Paths that defer to the base class return early and skip FinishOpcode.
	/// </summary>
	protected override void ExecuteOpcode(OperandKind2 p, bool q)
	{
		int c = currentState.currentChar;
		TokenKind3 i = currentState.tokenType;
		if (i == (TokenKind3)82)
		{
			bool ts = currentState.currentChar == 2;
			if (!ts)
			{
				base.ExecuteOpcode(p, q);
				return;
			}

			// Type 82 with character 2 returns the scanner Phase as an integer.
			SetDepth((int)GetScanner().Phase);
			SetFrame((OperandKind2)0);
		}
		else if (i == (TokenKind3)84)
		{
			bool tx = c > GetScanner().GetRegisterLimit();
			if (!tx)
			{
				base.ExecuteOpcode(p, q);
				return;
			}

			// For type 84 above the register limit, entry 0 of the target's first values holds the
			// count (see CreateSequence). The index is clamped to that count. For example, with
			// values [3, a, b, c], index 5 becomes 3 and yields c, while index 0 yields the count
			// 3. A missing target or a negative index gives 0.
			ReadInteger();
			NodeSequence h = ((TargetedOperand)(object)GetScanner().GetOperandAt(c)).GetTarget2();
			bool ty = h == null || GetDepth() < 0;
			if (ty)
			{
				SetDepth(0);
			}
			else
			{
				bool tz = GetDepth() > h.GetFirstValues()[0];
				if (tz)
				{
					SetDepth(h.GetFirstValues()[0]);
				}

				SetDepth(h.GetFirstValues()[GetDepth()]);
				SetFrame((OperandKind2)0);
			}
		}
		else if (i != (TokenKind3)70)
		{
			base.ExecuteOpcode(p, q);
			return;
		}
		else if (c >= 37)
		{
			// Character 37 reads with kind 3 and reports frame 2, and 38 reads with kind 2 and
			// reports frame 3. From 39 upward the frame is c - 39, so 39 to 42 give frames 0 to 3,
			// and EvaluateExpression reads an expression of that kind.
			if (c < 38)
			{
				ReadMuGlueOperand();
				SetFrame((OperandKind2)2);
			}
			else if (c < 39)
			{
				ReadGlueOperand();
				SetFrame((OperandKind2)3);
			}
			else
			{
				SetFrame((OperandKind2)(c - 39));
				EvaluateExpression();
			}
		}
		else if (c >= 28)
		{
			int fontIndex;
			SourceCursor cursor;
			PackedFlags3 glyph;
			NodeSequence sequence;
			bool odd;
			switch (c)
			{
			// Characters 28 to 31 read a font and a character code. Codes outside the font's
			// first-to-last range give 0. Otherwise the glyph's width, height, depth or offset is
			// looked up, selected by c.
			case 28:
			case 29:
			case 30:
			case 31:
				LoadFontOperand();
				fontIndex = GetDepth();
				LoadCharOperand();
				cursor = GetScanner().GetFormatter().GetCursor(fontIndex);
				bool outside = (long)(ulong)cursor.GetSource().GetFirstChar() > GetDepth() || (long)(ulong)cursor.GetSource().GetLastChar() < GetDepth();
				if (outside)
				{
					SetDepth(0);
				}
				else
				{
					glyph = cursor.GetSource().FindGlyph((ushort)GetDepth());
					switch (c)
					{
					case 28:
						SetDepth(cursor.GetSource().GetWidth(glyph.GetFlags()));
						break;
					case 29:
						SetDepth(cursor.GetSource().GetHeight(glyph.GetMajor()));
						break;
					case 30:
						SetDepth(cursor.GetSource().GetDepth(glyph.GetMinor()));
						break;
					case 31:
						SetDepth(cursor.GetSource().GetOffset(glyph.GetLevel()));
						break;
					}
				}

				break;
			// For characters 32 to 34 the integer n is turned into an entry index: n - 1, halved
			// for 34, then clamped to Count - 1. For c = 34 the parity of the original n picks the
			// list. For example, n = 5 is odd, so index 4 / 2 = 2 is read from the first values; n
			// = 4 is even, so index 1 is read from the second values. An n of 0 or less gives 0.
			case 32:
			case 33:
			case 34:
				ReadInteger();
				sequence = GetScanner().GetSequence();
				bool empty = sequence == null || !(GetDepth() > 0);
				if (empty)
				{
					SetDepth(0);
				}
				else
				{
					odd = FixedPointMath.IsOdd(GetDepth());
					SetDepth(GetDepth() - 1);
					if (c == 34)
					{
						SetDepth(GetDepth() / 2);
					}

					if (GetDepth() >= sequence.Count())
					{
						SetDepth(sequence.Count() - 1);
					}

					switch (c)
					{
					case 33:
						SetDepth(sequence.GetFirstValues()[GetDepth()]);
						break;
					case 32:
						SetDepth(sequence.GetSecondValues()[GetDepth()]);
						break;
					case 34:
						SetDepth(odd ? sequence.GetFirstValues()[GetDepth()] : sequence.GetSecondValues()[GetDepth()]);
						break;
					}
				}

				break;
			// Reads a glue value and returns its horizontal amount (35) or vertical amount (36).
			case 35:
			case 36:
				ReadGlueOperand();
				SetDepth(c == 35 ? GetSection().horizontal.amount : GetSection().vertical.amount);
				break;
			}

			// Every result from characters 28 to 36 is reported with frame kind 1.
			SetFrame((OperandKind2)1);
		}
		else if (c >= 4)
		{
			// Characters 4 to 27 produce integers. Codes without a case below leave the depth as
			// it was.
			switch (c)
			{
			case 4:
				SetDepth(GetScanner().CurrentLine);
				break;
			case 5:
				SetDepth(GetScanner2().GetPending());
				break;
			case 20:
				SetDepth(2);
				break;
			case 21:
				SetDepth(GetScanner().GetPageCount() - 1);
				break;
			case 22:
				SetDepth((int)GetScanner().GetStage());
				break;
			case 23:
				SetDepth(GetScanner().GetScopeDepth());
				break;
			case 24:
				// The scope key is shifted up by one, and 0 means no scope. Results of 32 and
				// above are folded to negatives, so key 33 gives 34 and then -2.
				SetDepth(GetScanner().PeekScope() == null ? 0 : GetScanner().GetScopeKey() + 1);
				bool gs = GetDepth() >= 32;
				if (gs)
				{
					SetDepth(-(GetDepth() - 32));
				}

				break;
			case 25:
				// Maps the scope item to 1 when it is above 2, to -1 when it equals 2, and to 0
				// otherwise.
				SetDepth((int)GetScanner().GetScopeItem() > 2 ? 1 : GetScanner().GetScopeItem() == (SizeClass)2 ? -1 : 0);
				break;
			case 26:
			case 27:
				ReadGlueOperand();
				SetDepth((int)(c == 26 ? GetSection().horizontal.order : GetSection().vertical.order));
				break;
			}

			SetFrame((OperandKind2)0);
		}
		else
		{
			// Characters 0 to 3 inspect the last child of stateNode. The default result is an
			// empty placement for character 2 and 0 otherwise, and it is kept when no matching
			// node exists.
			bool id = currentState.currentChar == 2;
			if (id)
			{
				SetSection(TextPlacement.Plain);
			}
			else
			{
				SetDepth(0);
			}

			int k = ComputeTopIndex();
			// Character 3 always reports an integer and gives -1 when there is no top child or
			// stateNode.Depth is 0. The other characters use their own code as the frame kind.
			bool isLast = currentState.currentChar == 3;
			if (isLast)
			{
				SetFrame((OperandKind2)0);
				bool noTop = k == -1 || stateNode.Depth == 0;
				if (noTop)
				{
					SetDepth(-1);
				}
			}
			else
			{
				SetFrame((OperandKind2)currentState.currentChar);
			}

			ResourceBase2 d = k < 0 ? null : stateNode.Children[k];
			// Category 100 children and depth 0 are excluded. Each character reads one field, and
			// only from its own category. For character 3 the result is category + 1 (category 4
			// gives 5), capped at 15 for categories 13 and above.
			bool isNode = d != null && d.GetCategory() != (NodeKind13)100 && stateNode.Depth != 0;
			int on = currentState.currentChar;
			RepeatNode2 l;
			if (isNode)
			{
				switch (on)
				{
				case 0:
					if (d.GetCategory() == (NodeKind13)12)
					{
						SetDepth(((ChildSelector2)(object)d).index);
					}

					break;
				case 1:
					if (d.GetCategory() == (NodeKind13)11)
					{
						SetDepth(((LeadingSpacing)(object)d).Indent);
					}

					break;
				case 2:
					if (!(d.GetCategory() == (NodeKind13)10))
					{
						break;
					}

					l = (RepeatNode2)(object)d;
					SetSection(l.operand);
					// A repeat value of 99 switches the reported frame kind to 3.
					if (l.repeat == 99)
					{
						SetFrame((OperandKind2)3);
					}

					break;
				case 3:
					SetDepth((int)d.GetCategory() < 13 ? (int)d.GetCategory() + 1 : 15);
					break;
				}
			}
			else if (!(stateNode.Depth != 1 || d != null))
			{
				switch (on)
				{
				case 0:
					SetDepth(GetLinker().GetPendingPenalty());
					break;
				case 1:
					SetDepth(GetLinker().GetPendingKern());
					break;
				case 2:
					bool sy = !((object)GetLinker().GetCurrentGlue() == (object)TextPlacement.Empty);
					if (sy)
					{
						SetSection(GetLinker().GetCurrentGlue());
					}

					break;
				case 3:
					SetDepth(GetLinker().GetLineKind());
					break;
				}
			}
		}

		// Runs for every path that does not defer to the base class, so it receives the original
		// arguments after the result is set.
		FinishOpcode(p, q);
	}

	/// <summary>
	/// Token types above 72 are not symbols. Otherwise the frame becomes 5 and the positions list
	/// is loaded: from the code slot q for type 72, from the token's source stream if it has one,
	/// and otherwise from a read index. Below 256 that index is offset by the code base; at 256 and
	/// above it comes from a kind-5 resource, and a missing resource gives null.
	/// </summary>
	protected override bool TryResolveSymbol(int q)
	{
		bool c;
		StreamNode item;
		bool d = (int)currentState.tokenType > 72;
		if (d)
		{
			c = false;
		}
		else
		{
			SetFrame((OperandKind2)5);
			if ((int)currentState.tokenType >= 72)
			{
				SetPositions(GetScanner().GetCodesAt(q));
				c = true;
			}
			else if (currentState.tokenSource != null)
			{
				SetPositions(((IdentifierSet)(object)currentState.tokenSource.GetStream()).GetItems());
				c = true;
			}
			else
			{
				EnsureSmallOperand();
				SetFrame((OperandKind2)5);
				if (GetDepth() < 256)
				{
					SetPositions(GetScanner().GetCodesAt(GetScanner().GetCodeBase() + GetDepth()));
					c = true;
				}
				else
				{
					item = GetScanner().Reporter.FindResource((OperandKind2)5, (short)GetDepth(), false);
					SetPositions(item == null ? null : ((IdentifierSet)(object)item.GetStream()).GetItems());
					c = true;
				}
			}
		}

		return c;
	}

	/// <summary>
	/// A token that carries its own source supplies both the frame kind and the value. Kinds 0 and
	/// 1 hold an integer, and higher kinds hold a placement request.
	/// </summary>
	protected override void PushOperand(OperandKind2 q)
	{
		StreamNode c;
		bool a;
		a = currentState.tokenSource != null;
		if (a)
		{
			SetFrame(currentState.tokenSource.GetOwner());
			bool b;
			b = (int)GetFrame() < 2;
			if (b)
			{
				SetDepth(((IntegerValue9)(object)currentState.tokenSource.GetStream()).GetValue());
			}
			else
			{
				SetSection(((LinkedRequest)(object)currentState.tokenSource.GetStream()).GetRequest());
			}
		}
		else
		{
			// Without a source, an index is read. Indices up to 255 go through ReadSmallOperand,
			// while larger ones come from a resource; a missing resource yields 0 or an empty
			// placement.
			EnsureSmallOperand();
			SetFrame(q);
			bool d;
			d = GetDepth() <= 255;
			if (d)
			{
				ReadSmallOperand();
			}
			else
			{
				c = GetScanner().Reporter.FindResource(GetFrame(), (short)GetDepth(), false);
				bool aq;
				aq = (int)GetFrame() < 2;
				if (aq)
				{
					SetDepth(c == null ? 0 : ((IntegerValue9)(object)c.GetStream()).GetValue());
				}
				else
				{
					SetSection(c == null ? TextPlacement.Plain : ((LinkedRequest)(object)c.GetStream()).GetRequest());
				}
			}
		}
	}

	/// <summary>
	/// Reads an integer and keeps it only within 0 to 32767, so that the later (short) casts
	/// preserve it. Anything else, such as 40000 or -1, writes a diagnostic naming the value and
	/// replaces it with 0.
	/// </summary>
	protected override void EnsureSmallOperand()
	{
		ReadInteger();
		bool a;
		a = GetDepth() >= 0 && !(GetDepth() > 32767);
		if (a)
		{
		}
		else
		{
			GetScanner().BeginStatement(StringDecoder2.GetString(1579636763));
			GetScanner().AddLine(StringDecoder2.GetString(1579636771), true).AddLine(StringDecoder2.GetString(1579636974), false);
			GetScanner().WriteGotoLabel(GetDepth());
			SetDepth(0);
		}
	}

	private void ReadGlueOperand()
	{
		ReadGlueOfKind((OperandKind2)2);
	}

	private void ReadMuGlueOperand()
	{
		ReadGlueOfKind((OperandKind2)3);
	}

	/// <summary>
	/// Evaluates one expression iteratively. The stage e is 0 to open a new frame, 1 to read an
	/// operand, and 2 to read only an operator after a subexpression returns its result in b and d.
	/// Term operators (codes 3 and 4) are applied at once to the frame's index or span, while
	/// additive operators (1 and 2) fold the finished term into value or range.
	/// </summary>
	private void EvaluateExpression()
	{
		FormulaCompiler.EvalFrame a;
		int b, c;
		TextPlacement d;
		byte e;
		bool f;
		bool g = false;
		mathError = false;
		nestingDepth++;
		bool h;
		// The nesting limit only reports the depth of 100; evaluation is not stopped.
		h = nestingDepth >= 100;
		if (h)
		{
			GetScanner().WriteIndexedAssign(StringDecoder2.GetString(1579636872), 100);
		}

		a = null;
		c = 0;
		b = 0;
		d = TextPlacement.Plain;
		e = 0;
		for (;;)
		{
			bool i;
			i = e == 0;
			if (i)
			{
				// The outermost frame takes the caller's frame kind. A nested frame is created
				// with the kind chosen at the opening token.
				a = new FormulaCompiler.EvalFrame(a == null ? GetFrame() : a.GetOperand());
			}

			bool j;
			j = e <= 1;
			if (j)
			{
				// While a term operator is pending (kind not 0), the next operand is read as an
				// integer. For example, after a dimension followed by code 3, the factor is an
				// integer.
				c = (int)a.GetKind() == 0 ? (int)a.GetOperand() : 0;
				ScanUntilNewline();
				bool k;
				// Token 3112 opens a subexpression. The current frame is saved, and the loop
				// restarts with a frame of the operand kind just computed.
				k = currentState.tokenValue == 3112;
				if (k)
				{
					frameStack.Push(a);
					a = new FormulaCompiler.EvalFrame((OperandKind2)c);
					e = 0;
					continue;
				}

				GetScanner().PushValue(currentState.tokenValue);
				switch (c)
				{
				case 0:
					ReadInteger();
					break;
				case 1:
					ReadDimension();
					break;
				case 2:
					ReadGlueOperand();
					break;
				default:
					ReadMuGlueOperand();
					break;
				}

				b = GetDepth();
				d = GetSection();
			}

			bool n;
			n = e <= 2;
			if (n)
			{
				ScanUntilNewline();
				// Operator tokens map to codes: 3115 gives 1, 3117 gives 2, 3114 gives 3 and 3119
				// gives 4. Any other token ends the current level with code 0.
				switch (currentState.tokenValue)
				{
				case 3115:
					c = 1;
					break;
				case 3117:
					c = 2;
					break;
				case 3114:
					c = 3;
					break;
				case 3119:
					c = 4;
					break;
				default:
					c = 0;
					bool r;
					// At the outermost level the terminating token is pushed back so the caller
					// sees it again. Inside a subexpression, anything other than the closing token
					// 3113 is reported.
					r = frameStack.Count == 0;
					if (r)
					{
						bool s;
						s = (int)currentState.tokenType != 0;
						if (s)
						{
							GetScanner().PushValue(currentState.tokenValue);
						}
					}
					else
					{
						bool u;
						u = !(currentState.tokenValue == 3113);
						if (u)
						{
							GetScanner().BeginStatement(StringDecoder2.GetString(1579636886));
							GetScanner().AddLine(StringDecoder2.GetString(1579637582), true);
							GetScanner().PushValueLine(currentState.tokenValue);
						}
					}

					break;
				}
			}

			// mathError is restored from g on every pass, so an error from any earlier step is
			// kept until the end.
			mathError = g;
			bool v;
			// Integer operands, and any operand read while a term operator is pending, are checked
			// against the int range. Dimensions are limited to magnitude 1073741823, and glue is
			// checked on its offset and both amounts. An offending value is zeroed and the error
			// is flagged.
			v = (int)a.GetOperand() == 0 || (int)a.GetKind() > 2;
			bool w, x, y, z;
			if (v)
			{
				w = b > int.MaxValue || b < -int.MaxValue;
				if (w)
				{
					mathError = true;
					b = 0;
				}
			}
			else
			{
				x = a.GetOperand() == (OperandKind2)1;
				if (x)
				{
					y = Math.Abs(b) > 1073741823;
					if (y)
					{
						mathError = true;
						b = 0;
					}
				}
				else
				{
					z = Math.Abs(d.offset) > 1073741823 || Math.Abs(d.horizontal.amount) > 1073741823 || Math.Abs(d.vertical.amount) > 1073741823;
					if (z)
					{
						mathError = true;
						d = TextPlacement.Plain;
					}
				}
			}

			switch (a.GetKind())
			{
			case (FormulaCompiler.FrameOp)0:
				// With no pending term operator, the operand becomes the term. A glue operand
				// followed by a further operator is stored inverted, with its offsets cleared.
				bool aw = (int)a.GetOperand() < 2 || c == 0;
				if (aw)
				{
					a.SetIndex(b);
					a.SetSpan(d);
				}
				else
				{
					a.SetSpan(d.Invert(false));
					a.GetSpan().ClearOffsets();
				}

				break;
			case (FormulaCompiler.FrameOp)3:
				// A code 4 that follows a pending code 3 does not multiply. The operand is stored
				// as extra, and the code is changed to 5, so the next operand is combined by
				// ModularMultiply with both the stored factor and the new operand.
				if (c == 4)
				{
					a.SetExtra(b);
					c = 5;
				}
				else if (a.GetOperand() == (OperandKind2)0)
				{
					a.SetIndex(FixedPointMath.MultiplyChecked(a.GetIndex(), b, ref mathError));
				}
				else if (a.GetOperand() == (OperandKind2)1)
				{
					a.SetIndex(FixedPointMath.MultiplyAddChecked(a.GetIndex(), b, 0, ref mathError));
				}
				else
				{
					a.GetSpan().offset = FixedPointMath.MultiplyAddChecked(a.GetSpan().offset, b, 0, ref mathError);
					a.GetSpan().horizontal.amount = FixedPointMath.MultiplyAddChecked(a.GetSpan().horizontal.amount, b, 0, ref mathError);
					a.GetSpan().vertical.amount = FixedPointMath.MultiplyAddChecked(a.GetSpan().vertical.amount, b, 0, ref mathError);
				}

				break;
			case (FormulaCompiler.FrameOp)4:
				// Division rounds through DivideRounded and ORs each component's error flag into
				// mathError. Glue divides its offset and both amounts by the same integer.
				bool de;
				if ((int)a.GetOperand() < 2)
				{
					a.SetIndex(FixedPointMath.DivideRounded(a.GetIndex(), b, out de));
					mathError |= de;
				}
				else
				{
					a.GetSpan().offset = FixedPointMath.DivideRounded(a.GetSpan().offset, b, out de);
					mathError |= de;
					a.GetSpan().horizontal.amount = FixedPointMath.DivideRounded(a.GetSpan().horizontal.amount, b, out de);
					mathError |= de;
					a.GetSpan().vertical.amount = FixedPointMath.DivideRounded(a.GetSpan().vertical.amount, b, out de);
					mathError |= de;
				}

				break;
			case (FormulaCompiler.FrameOp)5:
				if ((int)a.GetOperand() < 2)
				{
					a.SetIndex(FixedPointMath.ModularMultiply(a.GetIndex(), a.GetExtra(), b, (int)a.GetOperand() == 0 ? int.MaxValue : 1073741823, ref mathError));
				}
				else
				{
					a.GetSpan().offset = FixedPointMath.ModularMultiply(a.GetSpan().offset, a.GetExtra(), b, 1073741823, ref mathError);
					a.GetSpan().horizontal.amount = FixedPointMath.ModularMultiply(a.GetSpan().horizontal.amount, a.GetExtra(), b, 1073741823, ref mathError);
					a.GetSpan().vertical.amount = FixedPointMath.ModularMultiply(a.GetSpan().vertical.amount, a.GetExtra(), b, 1073741823, ref mathError);
				}

				break;
			}

			bool ai;
			// Codes 3 and above only record the term operator. Codes 0 to 2 close the term, fold
			// it into the running value or range using the previous additive operator, and store
			// the new additive operator in op.
			ai = c > 2;
			bool aj, ak, an, ao, ax, ay;
			if (ai)
			{
				a.SetKind((FormulaCompiler.FrameOp)c);
			}
			else
			{
				// f records whether the previous additive operator was code 2, and is passed to
				// each checked addition.
				f = a.GetOp() == (FormulaCompiler.FrameOp)2;
				a.SetKind((FormulaCompiler.FrameOp)0);
				aj = a.GetOp() == (FormulaCompiler.FrameOp)0;
				if (aj)
				{
					a.SetValue(a.GetIndex());
					a.SetRange(a.GetSpan());
				}
				else
				{
					ak = (int)a.GetOperand() < 2;
					if (ak)
					{
						a.SetValue(FixedPointMath.AddWithOverflowFlag(a.GetValue(), a.GetIndex(), (int)a.GetOperand() == 0 ? int.MaxValue : 1073741823, f, ref mathError));
					}
					else
					{
						a.GetRange2().offset = FixedPointMath.AddWithOverflowFlag(a.GetRange2().offset, a.GetSpan().offset, 1073741823, f, ref mathError);
						// Glue components of equal order are added. A component of higher order
						// with a nonzero amount replaces a lower-order one; for example, order 0
						// with amount 5 meets order 2 with amount 3 and becomes order 2 with
						// amount 3. A lower-order component is dropped.
						an = a.GetRange2().horizontal.order == a.GetSpan().horizontal.order;
						if (an)
						{
							a.GetRange2().horizontal.amount = FixedPointMath.AddWithOverflowFlag(a.GetRange2().horizontal.amount, a.GetSpan().horizontal.amount, 1073741823, f, ref mathError);
						}
						else
						{
							ao = (int)a.GetRange2().horizontal.order < (int)a.GetSpan().horizontal.order && a.GetSpan().horizontal.amount != 0;
							if (ao)
							{
								a.GetRange2().horizontal.amount = a.GetSpan().horizontal.amount;
								a.GetRange2().horizontal.order = a.GetSpan().horizontal.order;
							}
						}

						ax = a.GetRange2().vertical.order == a.GetSpan().vertical.order;
						if (ax)
						{
							a.GetRange2().vertical.amount = FixedPointMath.AddWithOverflowFlag(a.GetRange2().vertical.amount, a.GetSpan().vertical.amount, 1073741823, f, ref mathError);
						}
						else
						{
							ay = (int)a.GetRange2().vertical.order < (int)a.GetSpan().vertical.order && a.GetSpan().vertical.amount != 0;
							if (ay)
							{
								a.GetRange2().vertical.amount = a.GetSpan().vertical.amount;
								a.GetRange2().vertical.order = a.GetSpan().vertical.order;
							}
						}

						a.GetRange2().ClearOffsets();
					}
				}

				a.SetOp((FormulaCompiler.FrameOp)c);
			}

			g = mathError;
			bool ba;
			ba = c != 0;
			// Another operator loops back to read an operand. An end inside a subexpression pops
			// the outer frame and hands it the inner result with stage 2. An end at the outermost
			// level leaves the loop.
			if (ba)
			{
				e = 1;
			}
			else if (frameStack.Count > 0)
			{
				b = a.GetValue();
				d = a.GetRange2();
				a = frameStack.Pop();
				e = 2;
			}
			else
			{
				break;
			}
		}

		nestingDepth--;

		bool bc;
		bc = g;
		// On any overflow a diagnostic is written, and the result becomes 0 or an empty placement
		// depending on the frame kind.
		if (bc)
		{
			GetScanner().BeginStatement(StringDecoder2.GetString(1579637513));
			GetScanner().AddLine(StringDecoder2.GetString(1579637523), true).AddLine(StringDecoder2.GetString(1579637707), false);
			GetScanner().FinishStatement();
			bool bd;
			bd = (int)a.GetOperand() >= 2;
			if (bd)
			{
				a.SetRange(TextPlacement.Plain);
			}
			else
			{
				a.SetValue(0);
			}
		}

		// The result is published through the shared depth, section and frame state, in the same
		// way as other operand readers.
		SetDepth(a.GetValue());
		SetSection(a.GetRange2());
		SetFrame(a.GetOperand());
	}

	protected void ScanUntilEnd()
	{
		ScanSection(false, true);
	}

	/// <summary>
	/// Even characters use the base codes. Character 1 returns a copy of the braced section's
	/// codes. Other odd characters render the section to text with Indentation set to 21, clear the
	/// positions, and parse the text back into codes.
	/// </summary>
	protected override List<int> GetLiteralCodes()
	{
		bool a;
		a = !FixedPointMath.IsOdd(currentState.currentChar);
		List<int> b;
		if (a)
		{
			b = base.GetLiteralCodes();
		}
		else
		{
			int c;
			c = currentState.currentChar;
			ReadBracedSection();
			bool d;
			d = c == 1;
			if (d)
			{
				b = new List<int>(GetPositions());
			}
			else
			{
				OutputMode e;
				e = GetScanner().Indentation;
				GetScanner().Indentation = (OutputMode)21;
				GetScanner().GetWriter().GetBuffer().Length = 0;
				GetScanner().GetWriter().WriteCodes(GetPositions());
				GetScanner().Indentation = e;
				GetPositions().Clear();
				b = ExpressionParser4.ParseCodes(GetScanner().GetWriter().GetBuffer().ToString());
			}
		}

		return b;
	}

	protected override bool IsPhraseEnd(char p)
	{
		bool b;
		// Character 5 ends a phrase. Character 6 scans a nested section and queues its buffer,
		// then restores mode, currentPage and codeBuffer so that the outer scan continues
		// unchanged.
		int c = p;
		if (c == 5)
		{
			b = true;
		}
		else if (c == 6)
		{
			OperandKind e = mode;
			int f = currentPage;
			List<int> g = codeBuffer;
			ScanUntilEnd();
			GetScanner().QueueListSpecial(codeBuffer);
			codeBuffer = g;
			currentPage = f;
			mode = e;
			b = false;
		}
		else
		{
			b = base.IsPhraseEnd(p);
		}

		return b;
	}

	protected override void WriteOperatorName(char q)
	{
		int c;
		c = q;
		if (c != 5)
		{
			base.WriteOperatorName(q);
		}
		else
		{
			GetScanner().GetWriter().Write(StringDecoder2.GetString(1579637731));
		}
	}

	/// <summary>
	/// Collects tokens up to the matching close into a fresh list and hands it over as positions.
	/// The scan state fields are saved first and restored afterwards. Only token values below 768
	/// count as brackets: a type below 2 opens and any other type closes. For example, open, x,
	/// close, close ends with the list [open, x, close]; the final close is not added.
	/// </summary>
	protected void ReadBracedSection()
	{
		OperandKind b = mode;
		int c = currentPage;
		List<int> d = codeBuffer;
		mode = (OperandKind)5;
		currentPage = currentState.endIndex;
		codeBuffer = new List<int>();
		BeginCapture();
		byte e;
		e = 1;
		for (;;)
		{
			ReadToken();
			bool f;
			f = currentState.tokenValue < 768;
			if (f)
			{
				bool g;
				g = (int)currentState.tokenType < 2;
				if (g)
				{
					e++;
				}
				else
				{
					e--;
					bool h;
					h = e == 0;
					if (h)
					{
						break;
					}
				}
			}

			codeBuffer.Add(currentState.tokenValue);
		}

		SetPositions(codeBuffer);
		mode = b;
		currentPage = c;
		codeBuffer = d;
	}

	/// <summary>
	/// If Indentation is already 21, a diagnostic is written before rendering. The check must come
	/// before Indentation is overwritten, since the saved value is restored afterwards.
	/// </summary>
	protected string RenderCodeBuffer()
	{
		bool a;
		a = GetScanner().Indentation == (OutputMode)21;
		if (a)
		{
			GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1580436745), StringDecoder2.GetString(1579637754), true);
		}

		OutputMode b;
		b = GetScanner().Indentation;
		GetScanner().Indentation = (OutputMode)21;
		GetScanner().GetWriter().GetBuffer().Length = 0;
		GetScanner().GetWriter().WriteCodes(codeBuffer);
		GetScanner().Indentation = b;
		string c = GetScanner().GetWriter().GetBuffer().ToString();
		return c;
	}

	/// <summary>
	/// Copies characters from the current line, from the frame limit through the frame end
	/// inclusive, into codeBuffer as token values. A space becomes 2592 and any other character
	/// becomes 3072 plus its code, so 'A' (65) becomes 3137. The frame limit ends just past the
	/// frame end.
	/// </summary>
	protected override void OnExitBlock()
	{
		ByteString a = GetScanner().GetCurrentLineData();
		for (;;)
		{
			bool c;
			c = GetScanner().GetFrameLimit() <= GetScanner().GetFrameEnd();
			if (!c)
			{
				break;
			}

			currentState.currentChar = a.CharAt(GetScanner().GetFrameLimit());
			ScriptDecompiler d;
			d = GetScanner();
			int e;
			e = d.GetFrameLimit();
			d.SetFrameLimit(e + 1);
			int g;
			if (currentState.currentChar == ' ')
			{
				g = 2592;
			}
			else
			{
				g = 3072 + currentState.currentChar;
			}

			currentState.tokenValue = g;
			codeBuffer.Add(currentState.tokenValue);
		}
	}

	protected override bool VisitItem(SpanInfo3 p, int q, ref bool r)
	{
		BitmapFontReader io;
		OperandKind k;
		int l;
		// The low five bits of q select the test, and q of 32 or more negates the result, so q =
		// 49 runs test 17 and inverts it. Tests 17 to 19 return true; other tests return what
		// VisitBaseItem reports.
		switch (q % 32)
		{
		case 17:
			// Scans with mode temporarily set to 0 and restores it afterwards. The test succeeds
			// unless the next token has type 101.
			k = mode;
			mode = (OperandKind)0;
			ScanNextToken();
			r = !(currentState.tokenType == (TokenKind3)101);
			mode = k;
			break;
		case 18:
			r = !(ResolveCell(ReadName()).GetTarget() == (TokenKind3)101);
			break;
		case 19:
			LoadFontOperand();
			l = GetDepth();
			LoadCharOperand();
			io = GetScanner().GetFormatter().GetCursor(l).GetSource();
			// True only when the character lies within the font's range and its glyph has flags
			// set.
			r = (long)(ulong)io.GetFirstChar() <= GetDepth() && (long)(ulong)io.GetLastChar() >= GetDepth() && io.FindGlyph((uint)GetDepth()).HasFlags();
			break;
		default:
			bool ly = VisitBaseItem(p, q % 32, ref r);
			r = q >= 32 ? !r : r;
			return ly;
		}

		r = q >= 32 ? !r : r;
		return true;
	}

	protected override void OnFlag(bool q = true)
	{
		bool a;
		// Uses the non-short-circuit &, so the error count is queried even when q is false.
		a = CountCorruptErrors() > 0 & q;
		if (a)
		{
			PrepareScan();
		}
	}

	/// <summary>
	/// Rebuilds an operator node when counter slot 38 is nonzero. The sign of the counter decides
	/// which side receives which distance. With d = 100, p = 10 and extent 30, a positive counter
	/// gives a label distance of 60 and keeps p at 10, while a negative counter gives a label
	/// distance of 10 and sets p to 60.
	/// </summary>
	protected override void RebuildNode(BaseNode r, ref KeywordOperator q, int p)
	{
		List<ResourceBase2> o;
		KeywordOperator s;
		int m_pattern_label;
		List<ResourceBase2> l;
		int j;
		ResourceBase2 t, u;
		PixelFormat2 k;
		TextPlacement a, b;
		int c = GetScanner().GetCounterSlot38();
		int d;
		bool e = c == 0;
		if (e)
		{
			base.RebuildNode(r, ref q, p);
		}
		else
		{
			j = GetScanner().GetLimitSlot16();
			d = GetScanner().GetLimitSlot15();
			s = q;
			bool f = c > 0;
			if (f)
			{
				m_pattern_label = d - p - s.Extent;
			}
			else
			{
				m_pattern_label = p;
				p = d - m_pattern_label - s.Extent;
			}

			// With a template r, a clone of r takes over the start and length of the original
			// operator, and both distances are adjusted by r's spacing and extent.
			bool g = r != null;
			if (g)
			{
				q = (KeywordOperator)(object)r.Clone();
				q.Start = s.Start;
				q.Length = s.Length;
				j -= q.Spacing;
				p += j;
				m_pattern_label += q.Extent - d - j;
			}

			bool h;
			// A node in owner state 2 is kept whole. Otherwise its own children list is reversed
			// in place for a negative counter before being copied, so the original node is changed
			// as well.
			h = s.GetOwner() == (BaseNode.NodeState)2;
			if (h)
			{
				o = new List<ResourceBase2>(new ResourceBase2[] { s });
			}
			else
			{
				bool w;
				w = s.GetChildren().Count == 0;
				if (w)
				{
					GetScanner().WriteCallStatement(StringDecoder2.GetString(1579637694));
				}

				bool x;
				x = c < 0;
				if (x)
				{
					s.GetChildren().Reverse();
				}

				o = new List<ResourceBase2>(s.GetChildren());
			}

			// Without r, both edges are new LeadingSpacing nodes. The repeat-node branches below
			// then cannot apply, and a new line is built by ComputeLine.
			t = r == null ? (ResourceBase2)new LeadingSpacing(0) : q.GetChildren()[0];
			u = r == null ? (ResourceBase2)new LeadingSpacing(0) : q.GetChildren()[1];
			k = new PixelFormat2(0, (ColumnSpec)3);

			// Right edge: a repeat node is preceded by a compensating repeat that carries the
			// distance minus its offset and the negated amounts, followed by a column-3 marker. A
			// plain spacing node just takes the distance as its indent.
			bool bq = u.GetCategory() == (NodeKind13)10;
			if (bq)
			{
				a = ((RepeatNode2)(object)u).operand;
				RepeatNode2 to = RepeatNode2.CreateWithoutCapture(new TextPlacement(m_pattern_label - a.offset, -a.horizontal.amount, a.horizontal.order, -a.vertical.amount, a.vertical.order), TokenType.Option8);
				o.Add(to);
				o.Add(k);
				o.Add(u);
			}
			else
			{
				((LeadingSpacing)(object)u).Indent = m_pattern_label;
				o.Add(u);
				o.Add(k);
			}

			k = new PixelFormat2(0, (ColumnSpec)2);
			l = new List<ResourceBase2>();
			// The left edge is built the same way with a column-2 marker and Option7, and is
			// inserted before the right-hand part.
			bool br = t.GetCategory() == (NodeKind13)10;
			if (br)
			{
				b = ((RepeatNode2)(object)t).operand;
				RepeatNode2 bs = RepeatNode2.CreateWithoutCapture(new TextPlacement(p - b.offset, -b.horizontal.amount, b.horizontal.order, -b.vertical.amount, b.vertical.order), TokenType.Option7);
				l.Add(t);
				l.Add(k);
				l.Add(bs);
				o.InsertRange(0, l);
				q.SetChildren(o);
			}
			else
			{
				((LeadingSpacing)(object)t).Indent = p;
				l.Add(k);
				l.Add(t);
				o.InsertRange(0, l);
				bool bt = r == null;
				if (bt)
				{
					q = GetScanner2().ComputeLine(o, 0, (FilterMode)1);
					q.Spacing = j;
				}
				else
				{
					q.SetChildren(o);
				}
			}

			ApplyOperator(q);
		}
	}

	/// <summary>
	/// Moves the working nodes into the page before the base runs. nodes must be set again by
	/// ResetNodes before the next call, because AddRange throws on null.
	/// </summary>
	internal override void CommitNodes(StateNode3 page)
	{
		page.Children.AddRange(GetNodes());
		SetNodes(null);
		base.CommitNodes(page);
	}

	internal override void ResetNodes()
	{
		base.ResetNodes();
		nodes = new List<ResourceBase2>();
	}

	protected override void OnBegin()
	{
		GetTokenizer().ResyncBase();
	}

	/// <summary>
	/// Forwards the flush to the tokenizer only while counter slot 41 is positive.
	/// </summary>
	protected override void OnFlush()
	{
		bool a;
		a = GetScanner().GetCounterSlot41() <= 0;
		if (a)
		{
		}
		else
		{
			GetTokenizer().OnFlush();
		}
	}

	/// <summary>
	/// Reports when the scanner has no depth, then queries the scanner again and returns that
	/// second result.
	/// </summary>
	private bool EnsureDepth(TokenKind3 p, int q)
	{
		bool s;
		bool r;
		r = !GetScanner().HasDepth();
		if (r)
		{
			GetScanner().BeginStatement(StringDecoder2.GetString(1579637680)).WriteToken(p, q, (List<int>)null);
			GetScanner().AddLine(StringDecoder2.GetString(1579637312), true).FinishStatement();
		}

		s = GetScanner().HasDepth();
		return s;
	}

	/// <summary>
	/// Character 0 ends the sequence. Any other character is appended as a marker whose column
	/// equals the character when depth exists, and the result is true either way.
	/// </summary>
	protected override bool HasMore()
	{
		bool a;
		a = currentState.currentChar <= '\0';
		bool b;
		if (a)
		{
			b = false;
		}
		else
		{
			bool c;
			c = EnsureDepth(currentState.tokenType, currentState.currentChar);
			if (c)
			{
				stateNode.Children.Add(new PixelFormat2(0, (ColumnSpec)currentState.currentChar));
			}

			b = true;
		}

		return b;
	}

	/// <summary>
	/// Lazily creates and stores an empty list for the slot, so callers never receive null.
	/// </summary>
	private List<ResourceBase2> GetSlotList(NodeSlot p)
	{
		List<ResourceBase2> a;
		bool b;
		b = !slotLists.TryGetValue(p, out a);
		if (b)
		{
			a = new List<ResourceBase2>();
			slotLists.Add(p, a);
		}

		List<ResourceBase2> d = a;
		return d;
	}

	protected override void OnReset()
	{
	}

	/// <summary>
	/// A pending target is flushed after the base completion, so it is written after everything the
	/// base emits.
	/// </summary>
	protected override void OnComplete()
	{
		base.OnComplete();
		bool a;
		a = GetScanner().GetPendingTarget() != null;
		if (a)
		{
			GetScanner().FlushTarget(GetScanner().GetTargetIndex(), null, false);
		}
	}

	/// <summary>
	/// Decodes a tag built by ComputeOffsetTag. Tags from 1073774592 upward are global, and the
	/// rest are offset from 1073741824. For example, 1073742124 gives 300, local, and creates a
	/// kind-4 resource; 1073774604 gives 12, global, with no resource because 12 is below 256.
	/// </summary>
	protected override void EmitStateReference(int p)
	{
		int b;
		b = p < 1073774592 ? p - 1073741824 : p - 1073774592;
		StreamNode c;
		c = b < 256 ? null : GetScanner().Reporter.FindResource((OperandKind2)4, (short)b, true);
		GetScanner().DispatchWrite(c, GetScanner().GetStateBase() + b, new ResourceReference((TokenKind3)119, (StyledElement2)(object)GetActiveState()), p >= 1073774592);
	}

	/// <summary>
	/// Returns the index of the last child, skipping one trailing column-3 marker. For example, [x,
	/// y, marker] gives 1, and [marker] or an empty list gives -1.
	/// </summary>
	protected override int ComputeTopIndex()
	{
		int a;
		a = stateNode.Children.Count;
		ResourceBase2 b;
		b = a == 0 ? null : stateNode.Children[a - 1];
		bool c;
		c = b != null && b.GetCategory() == (NodeKind13)9 && ((PixelFormat2)(object)b).Column == (ColumnSpec)3;
		int d;
		if (c)
		{
			d = a == 1 ? -1 : a - 2;
		}
		else
		{
			d = a - 1;
		}

		return d;
	}

	protected override void PopFrame(int p)
	{
		StyledElement2 a;
		bool b;
		// When removal succeeds, the removed element becomes the active state with its spacing
		// reset to 0.
		b = !TryRemoveFrame(p, out a);
		if (b)
		{
		}
		else
		{
			SetActiveState(a);
			((StyledElement2)(object)GetActiveState()).Spacing = 0;
		}
	}

	/// <summary>
	/// Walks the children from index 0 up to p, jumping over each category-7 container by its
	/// EntryCount. If a container's range ends exactly at p, nothing is removed. b records only
	/// whether the last element visited was a column-2 marker. Child 0 must exist, since the loop
	/// body runs at least once.
	/// </summary>
	private bool TryRemoveFrame(int p, out StyledElement2 a)
	{
		int d;
		ResourceBase2 e;
		a = null;
		int c = 0;
		bool b;
		bool j;
		do
		{
			b = false;
			d = c;
			e = stateNode.Children[c];
			bool f;
			f = e.GetCategory() == (NodeKind13)7;
			if (f)
			{
				d += ((ContainerObject)(object)e).EntryCount;
				bool g;
				g = d == p;
				if (g)
				{
					return false;
				}
			}
			else
			{
				bool i;
				i = e.GetCategory() == (NodeKind13)9 && ((PixelFormat2)(object)e).Column == (ColumnSpec)2;
				if (i)
				{
					b = true;
				}
			}

			c = d + 1;
			j = c < p;
		}
		while (j);

		// After the removal, a preceding column-2 marker also removes the element that moves into
		// position p. When no element follows, a diagnostic is written instead. For example, [m2,
		// X, Y] with p = 1 becomes [m2].
		a = (StyledElement2)(object)stateNode.Children[p];
		stateNode.Children.RemoveAt(p);
		bool k;
		k = p == stateNode.Children.Count & b;
		if (k)
		{
			GetScanner().WriteCallStatement(StringDecoder2.GetString(1579637252));
		}

		bool l;
		l = b && p < stateNode.Children.Count;
		if (l)
		{
			stateNode.Children.RemoveRange(p, 1);
		}

		return true;
	}

	/// <summary>
	/// A nonzero character reads a level, and otherwise the level is 0. The base implementation
	/// must leave a SerializedIndexList as the last child, because the level is set on it
	/// afterwards.
	/// </summary>
	protected override void EmitArguments()
	{
		short a = 0;
		bool b;
		b = currentState.currentChar != 0;
		if (b)
		{
			EnsureSmallOperand();
			a = (short)GetDepth();
		}

		base.EmitArguments();
		((SerializedIndexList)(object)stateNode.Children[stateNode.Children.Count - 1]).SetLevel(a);
	}

	/// <summary>
	/// Adds a column-0 label unless p is true and the scanner has no depth, so p = false always
	/// adds one.
	/// </summary>
	internal void MaybeAddLabel(bool p)
	{
		bool a;
		a = p && !GetScanner().HasDepth();
		if (a)
		{
		}
		else
		{
			AddLabel((ColumnSpec)0);
		}
	}

	private void AddLabel(ColumnSpec p)
	{
		labels.Add(p);
	}

	/// <summary>
	/// The column is rounded by RoundUpBitDepth before being pushed, which lets later PeekLabel
	/// comparisons match GetPaddedBitDepth values.
	/// </summary>
	internal void PushLabel(ColumnSpec p)
	{
		AddLabel(PixelFormat2.RoundUpBitDepth(p));
	}

	/// <summary>
	/// PopLabel and PeekLabel require a nonempty stack; on an empty list the indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	internal void PopLabel()
	{
		labels.RemoveAt(labels.Count - 1);
	}

	internal ColumnSpec PeekLabel()
	{
		ColumnSpec a;
		a = labels[labels.Count - 1];
		return a;
	}

	protected override int GetCount()
	{
		// Returns 0 with no items, -1 when the last item is 8 or above, and 1 otherwise.
		int a = stateNode.Items.Count == 0 ? 0 : (int)stateNode.Items[stateNode.Items.Count - 1] >= 8 ? -1 : 1;
		return a;
	}

	/// <summary>
	/// Builds a two-child operator from the root operator's extent, spacing, border, style and
	/// size. Child 0 comes from request slot 08 with Option7 and child 1 from slot 09 with Option8.
	/// A slot holding the Plain instance, compared by reference, becomes a LeadingSpacing(0) node
	/// instead.
	/// </summary>
	private KeywordOperator CreateWrapperOperator()
	{
		List<ResourceBase2> a;
		a = new List<ResourceBase2>();
		ResourceBase2 e;
		if ((object)GetScanner().GetRequestSlot08() != (object)TextPlacement.Plain)
		{
			e = RepeatNode2.Create(GetScanner().GetRequestSlot08(), TokenType.Option7);
		}
		else
		{
			e = new LeadingSpacing(0);
		}

		a.Add(e);
		ResourceBase2 g;
		if ((object)GetScanner().GetRequestSlot09() != (object)TextPlacement.Plain)
		{
			g = RepeatNode2.Create(GetScanner().GetRequestSlot09(), TokenType.Option8);
		}
		else
		{
			g = new LeadingSpacing(0);
		}

		a.Add(g);
		KeywordOperator b;
		b = new KeywordOperator(GetTokenizer().GetRootOperator().Extent);
		b.Spacing = GetTokenizer().GetRootOperator().Spacing;
		b.SetChildren(a);
		b.Border = GetTokenizer().GetRootOperator().Border;
		b.Style = GetTokenizer().GetRootOperator().Style;
		b.Size = GetTokenizer().GetRootOperator().Size;
		return b;
	}

	/// <summary>
	/// The spacing starts at the root's spacing and gains twice the level6 value. A negative count
	/// first sets it to minus spacing minus extent. For example, spacing 5, extent 20 and level6 3
	/// give 11 normally and -19 for a negative count. A nonnegative count returns the root's own
	/// children list, while a negative count returns a filtered copy between markers 6 and 7.
	/// </summary>
	protected override List<ResourceBase2> BuildOperands(ref int q, ref KeywordOperator r, ref int p)
	{
		r = CreateWrapperOperator();
		p = GetTokenizer().GetRootOperator().Spacing;
		q = GetCount();
		bool a;
		a = q >= 0;
		List<ResourceBase2> b;
		if (a)
		{
			p = p + 2 * GetScanner().GetFormatter().GetCursor(GetScanner().GetStringLength()).GetSource().GetLevel6();
			b = GetTokenizer().GetRootOperator().GetChildren();
		}
		else
		{
			p = -p - GetTokenizer().GetRootOperator().Extent;
			List<ResourceBase2> c = new List<ResourceBase2>(new ResourceBase2[] { new PixelFormat2(0, (ColumnSpec)6) });
			CopyFilteredNodes(GetTokenizer().GetRootOperator().GetChildren(), 0, c, new PixelFormat2(0, (ColumnSpec)7));
			flagByte = 1;
			p = p + 2 * GetScanner().GetFormatter().GetCursor(GetScanner().GetStringLength()).GetSource().GetLevel6();
			bool d;
			d = GetScanner().HasDepth();
			if (d)
			{
				MaybeAddLabel(true);
			}

			b = c;
		}

		return b;
	}

	/// <summary>
	/// Clones children selectively from index q onward. Categories 0 and 1 lose their children,
	/// category 10 loses its body, and categories 2, 6, 8, 9, 11 and 100 are cloned as they are.
	/// Categories 3, 4, 5, 7 and any other category are dropped, and s is always appended at the
	/// end.
	/// </summary>
	private void CopyFilteredNodes(List<ResourceBase2> p, int q, List<ResourceBase2> r, ResourceBase2 s)
	{
		for (int m_i = q; m_i < p.Count; m_i++)
		{
			ResourceBase2 c = p[m_i];
			ResourceBase2 a = null;
			bool o = true;
			NodeKind13 j;
			j = c.GetCategory();
			switch (j)
			{
				default:
					if (j == (NodeKind13)100)
					{
						a = c.Clone();
					}
					else
					{
						o = false;
					}
					break;
				case (NodeKind13)0:
				case (NodeKind13)1:
					a = c.Clone();
					((StyledElement2)(object)a).GetChildren().Clear();
					break;
				case (NodeKind13)2:
				case (NodeKind13)6:
				case (NodeKind13)9:
				case (NodeKind13)11:
					a = c.Clone();
					break;
				case (NodeKind13)10:
					a = c.Clone();
					((RepeatNode2)(object)a).body = null;
					break;
				case (NodeKind13)8:
					a = c.Clone();
					break;
				case (NodeKind13)3:
				case (NodeKind13)4:
				case (NodeKind13)5:
				case (NodeKind13)7:
					o = false;
					break;
			}

			bool k = o;
			if (k)
			{
				r.Add(a);
			}
		}

		r.Add(s);
	}

	/// <summary>
	/// The item at q must be a PixelFormat2 marker. Without depth, columns 4 and up set r to
	/// 1073741823 and n to true. With depth, an opening marker pushes a label and, when its bytes
	/// per pixel differ from flagByte, replaces the list with a rewritten one and sets q to -1. A
	/// closing marker pops the label it matches, and an unmatched column above 4 sets the limit.
	/// </summary>
	protected override List<ResourceBase2> FilterItems(List<ResourceBase2> p, ref int q, ref int r, ref bool n)
	{
		PixelFormat2 c;
		c = (PixelFormat2)(object)p[q];
		bool a;
		a = !GetScanner().HasDepth();
		List<ResourceBase2> b;
		bool m;
		if (a)
		{
			m = (int)c.Column >= 4;
			if (m)
			{
				r = 1073741823;
				n = true;
			}

			b = p;
		}
		else
		{
			bool d;
			d = !c.IsHighBitDepth();
			if (d)
			{
				PushLabel(c.Column);
				bool j;
				j = !(c.GetBytesPerPixel() == flagByte);
				if (j)
				{
					p = RewriteRange(p, q);
					q = -1;
				}

				b = p;
			}
			else
			{
				bool k;
				k = PeekLabel() == c.GetPaddedBitDepth();
				if (k)
				{
					PopLabel();
				}
				else
				{
					bool l;
					l = (int)c.Column > 4;
					if (l)
					{
						r = 1073741823;
						n = true;
					}
				}

				b = p;
			}
		}

		return b;
	}

	/// <summary>
	/// Rewrites the elements after q into a new list headed by a RangeCounter that holds the old
	/// flagByte; the flag is then flipped. Processed elements are inserted at the front, so they
	/// end up in reverse order before the counter. Opening markers that differ are kept with their
	/// column raised by 1 and counted in f. Matching markers become LeadingSpacing nodes counted in
	/// g, and unmatched closes are counted in pendingCount.
	/// </summary>
	private List<ResourceBase2> RewriteRange(List<ResourceBase2> p, int q)
	{
		ResourceBase2 c;
		PixelFormat2 d;
		int e, f, g;
		List<ResourceBase2> h;
		RangeCounter i = new RangeCounter(flagByte, 0);
		h = new List<ResourceBase2>(new ResourceBase2[] { i });
		e = q + 1;
		flagByte = GetFlippedFlag();
		bool j = false;
		c = null;
		g = 0;
		f = 0;
		while (e < p.Count)
		{
			c = p[e];
			bool k;
			k = !(c.GetCategory() == (NodeKind13)9);
			if (k)
			{
				h.Insert(0, c);
				e++;
				continue;
			}

			d = (PixelFormat2)(object)c;
			if (d.IsHighBitDepth())
			{
				bool m;
				m = !(PeekLabel() == d.GetPaddedBitDepth());
				if (m)
				{
					c = new LeadingSpacing(d.Code);
					pendingCount++;
				}
				else
				{
					PopLabel();
					// A matching close first undoes a raised opening, lowering its column by 1.
					// Otherwise it consumes a converted one. When neither exists, this close ends
					// the rewrite: it is left out, its code becomes the counter's bit index, and
					// the elements after it are appended in their original order.
					if (f > 0)
					{
						f--;
						d.Column = (ColumnSpec)((int)d.Column - 1);
					}
					else
					{
						if (g <= 0)
						{
							j = true;
							break;
						}

						g--;
						c = new LeadingSpacing(d.Code);
					}
				}
			}
			else
			{
				PushLabel(d.Column);
				bool s;
				s = f > 0 || !(d.GetBytesPerPixel() == flagByte);
				if (s)
				{
					f++;
					d.Column = (ColumnSpec)((int)d.Column + 1);
				}
				else
				{
					c = new LeadingSpacing(d.Code);
					g++;
				}
			}

			h.Insert(0, c);
			e++;
		}

		if (j)
		{
			i.SetBitIndex(((PixelFormat2)(object)c).Code);
			h.AddRange(p.GetRange(e + 1, p.Count - e - 1));
		}

		return h;
	}

	/// <summary>
	/// A RangeCounter (category 14) restores the flagByte saved by RewriteRange and returns its bit
	/// index. Every other node returns 0 and leaves the flag unchanged.
	/// </summary>
	protected override int GetItemIndex(ResourceBase2 p)
	{
		NodeKind13 be = p.GetCategory();
		if (be == (NodeKind13)14)
		{
			RangeCounter d = (RangeCounter)(object)p;
			flagByte = d.GetCode();
			return d.GetBitIndex();
		}

		return 0;
	}

	/// <summary>
	/// With depth, clears all label state. Any unmatched closes force the index to 1073741823.
	/// </summary>
	protected override void AdjustIndex(ref int p)
	{
		bool a;
		a = !GetScanner().HasDepth();
		if (a)
		{
		}
		else
		{
			while (labels.Count > 0)
			{
				PopLabel();
			}

			bool c;
			c = pendingCount != 0;
			if (c)
			{
				p = 1073741823;
				pendingCount = 0;
			}

			flagByte = 0;
		}
	}

	protected override void SetEntry(int q, BaseNode p)
	{
		stateNode.SetOwner(p);
		GetScanner().SetErrorLevel(ErrorCatalog2.ErrorLimit, q, false);
	}

	/// <summary>
	/// Only entry 203 is backed by the owner of stateNode, and every other key returns null.
	/// </summary>
	protected override BaseNode GetEntry(int p)
	{
		BaseNode a;
		bool b;
		b = p == 203;
		if (b)
		{
			a = stateNode.GetOwner();
		}
		else
		{
			a = null;
		}

		return a;
	}

	protected override void UpdateEntry(BaseNode p, BaseNode.NodeState q)
	{
		p.SetOwner(q);
	}

	protected override void ResetPageNodes()
	{
		base.ResetPageNodes();
		nodes = new List<ResourceBase2>();
	}

	/// <summary>
	/// Hands the working node list to the caller through q and clears the field, so ownership
	/// passes to the caller.
	/// </summary>
	protected override void TakePendingList(ref List<ResourceBase2> p, ref List<ResourceBase2> q)
	{
		base.TakePendingList(ref p, ref q);
		q = nodes;
		nodes = null;
	}

	protected override int Combine(int p, int q)
	{
		// A negative counter slot 38 returns -p - q, so p = 4 and q = 6 give -10. Otherwise p is
		// returned unchanged.
		int d = GetScanner().GetCounterSlot38() < 0 ? -p - q : p;
		return d;
	}

	protected override void AppendPending(List<ResourceBase2> p, List<ResourceBase2> q)
	{
		base.AppendPending(p, q);
		bool a;
		a = q.Count > 0;
		if (a)
		{
			stateNode.Children.AddRange(q);
		}
	}

	/// <summary>
	/// Wraps the children in the payload. Without p, the result is just the payload. With p, the
	/// leading children up to the state index (one child when the index is negative) are moved out
	/// in front of the payload and then p. For example, index 2 moves children 0 to 2. A diagnostic
	/// is written when the first moved child is not category 30 or the index is -1.
	/// </summary>
	protected override List<ResourceBase2> BuildWrappedList(StateNode p)
	{
		stateNode.Payload.SetContent(new ItemListHolder(stateNode.Children));
		bool a;
		a = p == null;
		List<ResourceBase2> c, d;
		if (a)
		{
			c = new List<ResourceBase2>();
			c.Add((ResourceBase2)stateNode.Payload);
			d = c;
		}
		else
		{
			c = ((ItemListHolder)(object)stateNode.Payload.GetContent()).GetItems().GetRange(0, stateNode.GetIndex() < 0 ? 1 : stateNode.GetIndex() + 1);
			bool e;
			e = c[0].GetCategory() != (NodeKind13)30 || stateNode.GetIndex() == -1;
			if (e)
			{
				GetScanner().WriteCallStatement(StringDecoder2.GetString(1580719903));
			}

			((ItemListHolder)(object)stateNode.Payload.GetContent()).GetItems().RemoveRange(0, stateNode.GetIndex() + 1);
			c.Add((ResourceBase2)stateNode.Payload);
			c.Add(p);
			d = c;
		}

		return d;
	}

	protected override void CompileBranchStatement()
	{
		int a = currentState.currentChar;
		StateNode qa;
		List<ResourceBase2> b;
		// Outside character 30 and stage 16, the statement is reported or a header is written.
		// Stage 15 reads the address and reports it with a label chosen by whether the character
		// is 1.
		if (a != 30 && !(GetScanner().GetStage() == (ParseStage)16))
		{
			bool c;
			c = GetScanner().GetStage() == (ParseStage)15;
			if (c)
			{
				ReadAddress(false);
				GetScanner().BeginStatement(StringDecoder2.GetString(1579637272)).WriteLabel(a == 1 ? StringDecoder2.GetString(1580691475) : StringDecoder2.GetString(1580719903));
				GetScanner().AddLine(string.Format(StringDecoder2.GetString(1579637295), a == 1 ? StringDecoder2.GetString(1580691475) : StringDecoder2.GetString(1580719903)), true).FinishStatement();
			}
			else
			{
				WriteHeader();
			}
		}
		else
		{
			// Character 30 builds a category-30 node on its own. Other characters take the pending
			// statement list and close the scope. Except for character 31, the stage becomes 16
			// and the index points at the last appended child. Character 31 wraps the list in a
			// category-23 node.
			qa = new StateNode((NodeKind13)(a == 30 ? 30 : 31));
			qa.SetPrimaryState(ReadAddress(false));
			bool d;
			d = a == 1;
			if (d)
			{
				qa.SetMode((NodeMode)1);
			}

			bool e;
			e = a == 30;
			if (e)
			{
				b = new List<ResourceBase2>();
				b.Add(qa);
			}
			else
			{
				b = TakeStatementList(qa);
				GetScanner().EndScope();
			}

			bool ss;
			ss = !(a == 31);
			if (ss)
			{
				ResetWithOpcode((ParseStage)16);
				stateNode.Children.AddRange(b);
				stateNode.SetIndex(stateNode.Children.Count - 1);
			}
			else
			{
				qa = new StateNode((NodeKind13)23);
				qa.SetFirstSlot(new ItemListHolder(b));
				stateNode.Children.Add(qa);
			}
		}
	}

	protected override int ComputeOffsetTag(AccessKind p)
	{
		// Encodes the depth with one of two bases so that EmitStateReference can recover both the
		// index and the access kind; for example, depth 300 with local access gives 1073742124.
		int b = GetDepth() + (IsGlobalAccess(p) ? 1073774592 : 1073741824);
		return b;
	}

	protected override void ProcessAssignment(AccessKind p)
	{
		StreamNode a;
		List<int> c;
		int b;
		StreamNode d;
		// endIndex is saved so that the value scan below can rewind to it after the token is
		// pushed back.
		int e = currentState.endIndex;
		a = null;
		bool f;
		f = !(currentState.tokenType == (TokenKind3)71);
		// For a type-71 target, the slot is either the token's source, a kind-5 resource created
		// for indices above 255, or the code base plus the index stored as the character code.
		if (!f)
		{
			bool g;
			g = currentState.tokenSource != null;
			if (g)
			{
				a = currentState.tokenSource;
			}
			else
			{
				EnsureSmallOperand();
				bool h;
				h = GetDepth() > 255;
				if (h)
				{
					a = GetScanner().Reporter.FindResource((OperandKind2)5, (short)GetDepth(), true);
				}
				else
				{
					currentState.currentChar = (char)(GetScanner().GetCodeBase() + GetDepth());
				}
			}
		}

		b = currentState.currentChar;
		ConsumeSeparator();
		ScanUntilSeparator();
		bool i;
		i = currentState.tokenType != (TokenKind3)1;
		if (i)
		{
			bool j;
			// A value given as another code reference (type 71 or 72) is copied as a list. An
			// empty or missing list stores an IndexedReference of type 101 with -1.
			j = currentState.tokenType == (TokenKind3)71 || currentState.tokenType == (TokenKind3)72;
			if (j)
			{
				bool k;
				k = currentState.tokenType != (TokenKind3)71;
				if (k)
				{
					c = GetScanner().GetCodesAt(currentState.currentChar);
				}
				else
				{
					bool l;
					l = currentState.tokenSource != null;
					if (l)
					{
						c = ((IdentifierSet)(object)currentState.tokenSource.GetStream()).GetItems();
					}
					else
					{
						EnsureSmallOperand();
						bool m;
						m = GetDepth() < 256;
						if (m)
						{
							c = GetScanner().GetCodesAt(GetScanner().GetCodeBase() + GetDepth());
						}
						else
						{
							d = GetScanner().Reporter.FindResource((OperandKind2)5, (short)GetDepth(), false);
							c = d == null ? null : ((IdentifierSet)(object)d.GetStream()).GetItems();
						}
					}
				}

				ScriptDecompiler n = GetScanner();
				ComponentBase3 o;
				if (c != null && c.Count != 0)
				{
					o = new IdentifierSet((TokenKind3)111, c);
				}
				else
				{
					o = new IndexedReference((TokenKind3)101, -1);
				}

				n.DispatchWrite(a, b, o, IsGlobalAccess(p));
				return;
			}
		}

		// Any other value is scanned as a section. When the target is the current slot and has no
		// resource, the collected codes are wrapped between 379 and 637.
		GetScanner().PushValue(currentState.tokenValue);
		currentState.endIndex = e;
		ScanSection(false, false);
		bool r;
		r = codeBuffer.Count == 0;
		if (r)
		{
			GetScanner().DispatchWrite(a, b, new IndexedReference((TokenKind3)101, -1), IsGlobalAccess(p));
		}
		else
		{
			bool s;
			s = b == GetScanner().GetCurrentSlot() && a == null;
			if (s)
			{
				codeBuffer.Insert(0, 379);
				codeBuffer.Add(637);
			}

			GetScanner().DispatchWrite(a, b, new IdentifierSet((TokenKind3)111, codeBuffer), IsGlobalAccess(p));
		}
	}

	protected override void EmitStore(int p, int q, AccessKind r)
	{
		// Indices up to 255 use the small-store path. Larger ones map p to a resource kind p - 2,
		// with kinds above 3 folded to 5, so p = 4 gives kind 2 and p = 8 gives 5. Kind 5 stores a
		// type-71 reference and the others a type-89 reference.
		EnsureSmallOperand();
		bool g;
		g = GetDepth() <= 255;
		if (g)
		{
			EmitStoreSmall(p, q, r);
		}
		else
		{
			OperandKind2 f;
			f = (OperandKind2)(p - 2);
			bool h;
			h = (int)f > 3;
			if (h)
			{
				f = (OperandKind2)5;
			}

			StreamNode i;
			i = GetScanner().Reporter.FindResource(f, (short)GetDepth(), true);
			GetScanner().SetSlot(q, new IndexedReference((TokenKind3)(f == (OperandKind2)5 ? 71 : 89), i), IsGlobalAccess(r));
		}
	}

	protected override void EmitLoadSlot(int p, AccessKind q)
	{
		bool w = currentState.tokenSource == null;
		if (w)
		{
			GetScanner().SetSlot(p, new IndexedReference(currentState.tokenType, (int)currentState.currentChar), IsGlobalAccess(q));
		}
		else
		{
			GetScanner().SetSlot(p, new IndexedReference(currentState.tokenType, currentState.tokenSource), IsGlobalAccess(q));
		}
	}

	/// <summary>
	/// Applies an in-place operator of type d to a register. Types below 91 read a new value,
	/// adding the old one for type 90, while 91 multiplies and higher types divide by an integer.
	/// Unless d is 89, a target of type 73 to 76, or 89, must follow, and any other token is
	/// reported and abandoned.
	/// </summary>
	protected override void ProcessAccessOp(AccessKind p)
	{
		OperandKind2 c;
		int e = -1;
		StreamNode b;
		b = null;
		int f = 0;
		TextPlacement g = null;
		TokenKind3 d;
		d = currentState.tokenType;
		bool h = !(d == (TokenKind3)89);
		bool i = false;
		if (h)
		{
			ScanLoop();
			i = (int)currentState.tokenType >= 73 && !((int)currentState.tokenType > 76);
			bool j;
			j = !i && !(currentState.tokenType == (TokenKind3)89);
			if (j)
			{
				GetScanner().BeginStatement(StringDecoder2.GetString(1579637158)).WriteToken(currentState).Write(StringDecoder2.GetString(1579637461)).WriteToken(d, 0, (List<int>)null);
				GetScanner().AddLine(StringDecoder2.GetString(1579637482), true);
				GetScanner().FinishStatement();
				return;
			}
		}

		// The old value comes from a direct register for types 73 to 76 and indices up to 255, and
		// from a resource for larger indices or tokens with a source.
		if (i)
		{
			e = currentState.currentChar;
			c = (OperandKind2)((int)currentState.tokenType - 73);
		}
		else if (currentState.tokenSource != null)
		{
			b = currentState.tokenSource;
			c = b.GetOwner();
		}
		else
		{
			c = (OperandKind2)currentState.currentChar;
			EnsureSmallOperand();
			bool l;
			l = GetDepth() > 255;
			if (l)
			{
				b = GetScanner().Reporter.FindResource(c, (short)GetDepth(), true);
			}
			else
			{
				e = GetDefaultIndex(c);
			}
		}

		bool m;
		m = (int)c < 2;
		if (m)
		{
			f = b != null ? ((IntegerValue9)(object)b.GetStream()).GetValue() : GetScanner().GetIntegerAt(e);
		}
		else
		{
			g = b != null ? ((LinkedRequest)(object)b.GetStream()).GetRequest() : GetScanner().GetPlacementAt(e);
		}

		// Type 89 consumes a separator, while the other types report through ReportUnexpected.
		bool n = d == (TokenKind3)89;
		if (n)
		{
			ConsumeSeparator();
		}
		else
		{
			ReportUnexpected(StringDecoder2.GetString(1580452613));
		}

		mathError = false;
		bool q = (int)d < 91;
		if (q)
		{
			bool r = (int)c < 2;
			if (r)
			{
				bool s = c == (OperandKind2)0;
				if (s)
				{
					ReadInteger();
				}
				else
				{
					ReadDimension();
				}

				bool t = d == (TokenKind3)90;
				if (t)
				{
					SetDepth(GetDepth() + f);
				}
			}
			else
			{
				ReadGlueOfKind(c);
				bool u = d == (TokenKind3)90;
				if (u)
				{
					SetSection(TextPlacement.Add(GetSection(), g));
				}
			}
		}
		else
		{
			ReadInteger();
			bool v = (int)c < 2;
			if (v)
			{
				// Multiplication uses MultiplyChecked for kind 0 and MultiplyAddChecked for kind
				// 1. Division goes through DivRemChecked, which also updates mathRemainder.
				SetDepth(d == (TokenKind3)91 ? (int)c == 0 ? FixedPointMath.MultiplyChecked(f, GetDepth(), ref mathError) : FixedPointMath.MultiplyAddChecked(f, GetDepth(), 0, ref mathError) : FixedPointMath.DivRemChecked(f, GetDepth(), ref mathError, ref mathRemainder));
			}
			else
			{
				SetSection(d == (TokenKind3)91 ? TextPlacement.Scale(g, GetDepth(), ref mathError) : TextPlacement.ScaleRounded(g, GetDepth(), ref mathError));
			}
		}

		// On overflow, only a diagnostic is written and the register keeps its old value.
		// Otherwise glue results are normalized before being dispatched.
		bool w = mathError;
		if (w)
		{
			GetScanner().BeginStatement(StringDecoder2.GetString(1579637513));
			GetScanner().AddLine(StringDecoder2.GetString(1579637416), true).AddLine(StringDecoder2.GetString(1579637707), false);
			GetScanner().FinishStatement();
		}
		else
		{
			bool x = (int)c >= 2;
			if (x)
			{
				NormalizeSection();
			}

			ScriptDecompiler y = GetScanner();
			ComponentBase3 bottom;
			if ((int)c >= 2)
			{
				bottom = new LinkedRequest((TokenKind3)117, GetSection());
			}
			else
			{
				bottom = new IntegerValue9(GetDepth());
			}

			y.DispatchWrite(b, e, bottom, IsGlobalAccess(p));
		}
	}

	protected override string BuildLabel(bool q)
	{
		string n_Action = base.BuildLabel(q) + StringDecoder2.GetString(1579590995);
		return n_Action;
	}

	protected override void ReportFormattedError()
	{
		OutputWriter c;
		c = GetScanner().GetWriter().WriteLabel(StringDecoder2.GetString(1581229856)).Write(StringDecoder2.GetString(1579591038)).WriteLabel(StringDecoder2.GetString(1579590925)).Write(StringDecoder2.GetString(1579591038)).WriteLabel(StringDecoder2.GetString(1580920579)).Write(StringDecoder2.GetString(1579590913));
		c.WriteToken(currentState).WriteChar('\'');
	}

	protected override void OnClear()
	{
		bool a;
		// Prepares a new scan only when counter slot 37 exceeds 2.
		a = GetScanner().GetCounterSlot37() > 2;
		if (a)
		{
			PrepareScan();
		}
	}

	protected override void OnAttach(AccessKind p)
	{
		bool a;
		// Access kinds 8 and above prefix codeBuffer with 3585, the value that ShouldStop tests
		// for.
		a = (int)p >= 8;
		if (a)
		{
			codeBuffer.Insert(0, 3585);
		}
	}

	/// <summary>
	/// Only option 2 is handled here, and the result is true even when the value is rejected. Depth
	/// 1 or 2 becomes the current character and is applied, and any other depth is reported.
	/// </summary>
	protected override bool HandleOption(byte q)
	{
		bool d, g;
		if (q != 2)
		{
			g = false;
		}
		else
		{
			d = GetDepth() > 0 && GetDepth() < 3;
			if (d)
			{
				currentState.currentChar = (char)GetDepth();
				ApplyOption();
			}
			else
			{
				GetScanner().BeginStatement(StringDecoder2.GetString(1579590934));
				GetScanner().AddLine(StringDecoder2.GetString(1579590971), true).AddLine(StringDecoder2.GetString(1579591141), false);
				GetScanner().WriteGotoLabel(GetDepth());
			}

			g = true;
		}

		return g;
	}

	/// <summary>
	/// Above the register limit, q integers are read into the first values, after q itself. For
	/// example, q = 3 gives [3, v1, v2, v3], the layout that ExecuteOpcode type 84 indexes. A q of
	/// 0 or less stores only [q].
	/// </summary>
	protected override NodeSequence CreateSequence(int p, int q)
	{
		NodeSequence q1;
		bool r = p <= GetScanner().GetRegisterLimit();
		if (r)
		{
			q1 = base.CreateSequence(p, q);
		}
		else
		{
			NodeSequence s = new NodeSequence(q);
			s.GetFirstValues().Add(q);
			for (int sa = 1; sa <= q; sa++)
			{
				ReadInteger();
				s.GetFirstValues().Add(GetDepth());
			}

			q1 = s;
		}

		return q1;
	}

	/// <summary>
	/// Character 4 opens an indent and writes a switch over all frames before the tail. Character 6
	/// runs the tail only when WriteScopeList returns true.
	/// </summary>
	protected override void ProcessEscape(bool q = false)
	{
		char c = currentState.currentChar;
		if (c == 4)
		{
			GetScanner().BeginIndent();
			GetScanner().WriteSwitch(GetAllFrames(), GetFirstCodeKind(), GetSecondCodeKind());
			ProcessEscapeTail(q);
		}
		else if (c == 6)
		{
			bool my;
			my = GetScanner().WriteScopeList();
			if (my)
			{
				ProcessEscapeTail(q);
			}
		}
		else
		{
			base.ProcessEscape(q);
		}
	}

	protected override void OnFinish()
	{
		bool a;
		a = stateNode.Items.Count > 0;
		if (a)
		{
			stateNode.Items.Clear();
		}
	}

	/// <summary>
	/// Any mode byte other than 1 sets counter slot 53 to -1.
	/// </summary>
	protected override void HandleModeByte(byte q)
	{
		bool c;
		c = !(q == 1);
		if (c)
		{
			GetScanner().SetCounterSlot53(-1);
		}
	}

	protected override void ClearOperands()
	{
		base.ClearOperands();
		bool a;
		// The reporter cache is cleared only when present and marked dirty with flag 3. Clearing
		// slotLists drops any lists stored by the setters.
		a = GetScanner().Reporter.GetCache() != null && GetScanner().Reporter.IsDirty((DirtyFlag)3);
		if (a)
		{
			GetScanner().Reporter.ClearCache();
		}

		slotLists.Clear();
	}

	/// <summary>
	/// A nested compiler shares the source file, context and options, copies the writer format, and
	/// is notified with a new token before use.
	/// </summary>
	protected override ExpressionParser4 CloneForNested()
	{
		FormulaCompiler a;
		a = new FormulaCompiler(GetSourceFile(), GetContext(), GetOptions());
		a.GetScanner().GetWriter().SetFormat(GetScanner().GetWriter().GetFormat());
		a.NotifyListeners(CreateToken());
		ExpressionParser4 b = a;
		return b;
	}

	/// <summary>
	/// One level of EvaluateExpression. kind is the pending term operator applied to index or span,
	/// with extra as the stored factor for code 5. op is the pending additive operator used to fold
	/// the term into value or range, and operand fixes whether integer or placement fields are
	/// used.
	/// </summary>
	internal sealed class EvalFrame
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FormulaCompiler.FrameOp op;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int value;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private TextPlacement range;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FormulaCompiler.FrameOp kind;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private OperandKind2 operand;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int index;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private TextPlacement span;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int extra;

		/// <summary>
		/// Only the operand kind is set. Both operators start at 0, and range starts null until the
		/// first fold copies span into it.
		/// </summary>
		internal EvalFrame(OperandKind2 p)
		{
			SetOperand(p);
		}

		internal FormulaCompiler.FrameOp GetOp()
		{
			FormulaCompiler.FrameOp a;
			a = op;
			return a;
		}

		internal void SetOp(FormulaCompiler.FrameOp p)
		{
			op = p;
		}

		internal int GetValue()
		{
			int a;
			a = value;
			return a;
		}

		internal void SetValue(int p)
		{
			value = p;
		}

		internal TextPlacement GetRange2()
		{
			TextPlacement a;
			a = range;
			return a;
		}

		internal void SetRange(TextPlacement p)
		{
			range = p;
		}

		internal FormulaCompiler.FrameOp GetKind()
		{
			FormulaCompiler.FrameOp a;
			a = kind;
			return a;
		}

		internal void SetKind(FormulaCompiler.FrameOp p)
		{
			kind = p;
		}

		internal OperandKind2 GetOperand()
		{
			OperandKind2 a;
			a = operand;
			return a;
		}

		internal void SetOperand(OperandKind2 p)
		{
			operand = p;
		}

		internal int GetIndex()
		{
			int a;
			a = index;
			return a;
		}

		internal void SetIndex(int p)
		{
			index = p;
		}

		internal TextPlacement GetSpan()
		{
			TextPlacement a;
			a = span;
			return a;
		}

		internal void SetSpan(TextPlacement p)
		{
			span = p;
		}

		internal int GetExtra()
		{
			int a;
			a = extra;
			return a;
		}

		internal void SetExtra(int p)
		{
			extra = p;
		}
	}
}
