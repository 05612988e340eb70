/*
 * Builds node trees from a token stream on a stack of frames, then measures and places them. Each
 * construct opens a frame with ResetWithOpcode or PushFrame, appends nodes to evnd.Children as
 * tokens are consumed, and closes the frame with PopFrame or TakeStatementList, which hands the
 * collected list to the parent's last child. Counters kept through FrameValue sequence the parts
 * of a construct: a block's body, alternate and end, or a declaration's four sections. Operand
 * values are packed into PairedByteElement nibble and byte pairs. CompileExpression and
 * CompileCallStatement compute widths, gaps and placements, report problems as statements through
 * the scanner, and flush the linker once a single frame is left on frameStack.
 */
using System;
using System.Collections.Generic;

internal partial class ExpressionParser4 : HookBase
{
    /// <summary>
    /// Closes one section of a three-part block. The FrameValue(-1) counter decides where the
    /// finished child list goes: 0 stores it as Body, 1 as Alternate, and 2 ends the block. After 0
    /// or 1, the counter is raised and a fresh frame is opened for the next section.
    /// </summary>
    private void CompileBlock()
    {
        int index;
        List<ResourceBase2> items;
        int count;
        ResourceBase2 item;
        int last = -1;
        index = last + 1;
        count = 0;
        while (index < evnd.Children.Count)
        {
            item = evnd.Children[index];
            // Character codes, categories up to Block, spacing and alternations may stay in a
            // block. Anything else stops the scan.
            bool simple = item is CharCodeNode || item.GetCategory() <= NodeKind13.Block || item.GetCategory() == NodeKind13.Spacing || item.GetCategory() == NodeKind13.Alternation;
            if (simple)
            {
                last = index;
                index = last + 1;
                count++;
            }
            else
            {
                // The first child that is not allowed is reported, and it and every child after it
                // are written out through the writer. They are then disposed and cut from the
                // list, so the kept list holds only the leading allowed children.
                GetScanner().BeginStatement(StringDecoder2.GetString(1579605213));
                GetScanner().AddLine(StringDecoder2.GetString(1579605247), true);
                GetScanner().FinishStatement();
                GetScanner().BeginIndent();
                items = new List<ResourceBase2>(evnd.Children.GetRange(index, evnd.Children.Count - index));
                GetScanner().GetWriter().Append(StringDecoder2.GetString(1579605154)).AppendItems(items);
                GetScanner().EndIndent(true);
                ResourceBase2.DisposeAll(items);
                evnd.Children.RemoveRange(index, evnd.Children.Count - index);
                break;
            }
        }

        // items keeps the list just built. After PopFrame the code treats the last child of evnd
        // as the ContainerObject that will receive it.
        items = evnd.Children;
        PopFrame();
        // index is taken before case 2 may AddRange the items, so it still points at the container
        // rather than at an appended child.
        index = evnd.Children.Count - 1;
        switch (GetScanner().FrameValue(-1))
        {
            case 0:
                ((ContainerObject)evnd.Children[index]).Body = items;
                break;
            case 1:
                ((ContainerObject)evnd.Children[index]).Alternate = items;
                break;
            case 2:
                // Math.Abs matches both the -203 set by ResetWithOpcode and the 203 set by
                // CompileExpression. With at least one kept child in such a frame, the items are
                // reported and disposed instead of merged, and count is reset to 0.
                bool discard = count > 0 && Math.Abs(evnd.Depth) == 203;
                if (discard)
                {
                    GetScanner().BeginStatement(StringDecoder2.GetString(1579605862)).AppendName(StringDecoder2.GetString(1579635244));
                    GetScanner().AddLine(StringDecoder2.GetString(1579605874), true).AddLine(StringDecoder2.GetString(1579605809), false);
                    ResourceBase2.DisposeAll(items);
                    count = 0;
                    GetScanner().FinishStatement();
                }
                else
                {
                    evnd.Children.AddRange(items);
                }
                // EntryCount only accepts counts of 0 to 255. A larger count is reported and the
                // container's EntryCount is left as it was.
                if (count <= 255)
                {
                    ((ContainerObject)evnd.Children[index]).EntryCount = count;
                }
                else
                {
                    GetScanner().BeginStatement(StringDecoder2.GetString(1579606001));
                    GetScanner().AddLine(StringDecoder2.GetString(1579605932), true).AddLine(StringDecoder2.GetString(1579605591), false);
                    GetScanner().FinishStatement();
                }
                ScriptDecompiler scanner = GetScanner();
                int nesting = scanner.GetNesting();
                // The end section lowers the nesting level and returns without opening a new
                // frame, so no further section follows.
                scanner.SetNesting(nesting - 1);
                return;
        }

        // This is reached for counter values other than 2. For example, counter 0 stores Body,
        // becomes 1, and a new Block frame with Depth -102 is pushed to collect the alternate.
        GetScanner().FrameValue(-1, GetScanner().FrameValue(-1) + 1);
        GetScanner().BeginUndoFrame(FrameOpcode.Block);
        Advance();
        PushFrame();
        evnd.Depth = -102;
        evnd.SetFlags(1000);
    }

    /// <summary>
    /// PushFrame runs first, so the Depth, the cleared Payload and the undo frame all belong to the
    /// new frame and not to its parent.
    /// </summary>
    protected void ResetWithOpcode(FrameOpcode opcode)
    {
        PushFrame();
        evnd.Depth = -203;
        evnd.Payload = null;
        GetScanner().BeginUndoFrame(opcode);
    }

    /// <summary>
    /// Opens a Statement frame, resets Option44 to -1, and queues the items in list slot 03, when
    /// that list is present, as statement actions.
    /// </summary>
    private void EmitEndOfStatement()
    {
        ResetWithOpcode(FrameOpcode.Statement);
        GetScanner().SetNamedValue(NamedValue3.Option44, -1, false);
        bool hasList = GetScanner().GetListSlot03() != null;
        if (hasList)
        {
            GetScanner().QueueItems(GetScanner().GetListSlot03(), ActionCode.Statement);
        }
    }

    /// <summary>
    /// Hook that runs before CompileExpression reads its token. It does nothing here.
    /// </summary>
    protected virtual void OnStart()
    {
    }

    /// <summary>
    /// Lays out an expression only when the token is Open and the current frame has a positive
    /// Depth. Otherwise it just ends the statement. The result codes Kind13, Kind14 and Kind15
    /// receive the width limit, the height and the shift worked out below.
    /// </summary>
    private void CompileExpression()
    {
        OnStart();
        ReadToken();
        bool skip = currentState.Kind != TokenKind3.Open || !(evnd.Depth > 0);
        if (skip)
        {
            GetScanner().PushValue(currentState.Offset);
            EmitEndOfStatement();
            return;
        }

        KeywordOperator keyword = null;
        int entryCount = 0;
        // limit keeps this sentinel when the frame has no children. 1073741823 is used below as a
        // saturated total.
        int limit = -1073741823;
        int height;
        int shift;
        if (evnd.Children.Count == 0)
        {
            PopFrame();
            entryCount = GetCount();
        }
        else
        {
            // total starts from BuildOperands and then sums the widths of the operand items in
            // order. limit records the total up to and including the last measured item.
            PrepareOperands(true);
            int total = 0;
            List<ResourceBase2> items = BuildOperands(ref entryCount, ref keyword, ref total);
            for (int index = 0; index < items.Count; index++)
            {
                bool filtered = false;
                bool measured = false;
                int width;
                // The loop runs more than once only for an alternation, which is replaced in items
                // by its Head and dispatched again.
                while (true)
                {
                    if (items[index] is CharCodeNode)
                    {
                        CharCodeNode node = (CharCodeNode)items[index];
                        SourceCursor cursor = GetScanner().GetFormatter().Lookup(node.SourceKey);
                        // Character codes are measured from their source, starting at the entry
                        // for their position.
                        width = cursor.GetSource().MeasureFrom(cursor.GetSource().FindEntry(node.Position).GetOffset());
                        measured = true;
                        break;
                    }
                    switch (items[index].GetCategory())
                    {
                        case NodeKind13.Group:
                        case NodeKind13.Sequence:
                        case NodeKind13.Block:
                            width = ((BaseNode)items[index]).Width;
                            measured = true;
                            break;
                        case NodeKind13.Alternation:
                            items[index] = (ResourceBase2)((AlternationGroup)items[index]).Head;
                            continue;
                        case NodeKind13.Spacing:
                            width = ((LeadingSpacing)items[index]).Indent;
                            break;
                        case NodeKind13.Format:
                            PixelFormat2 format = (PixelFormat2)items[index];
                            width = format.Amount;
                            // FilterItems may replace the list, move index and change limit. When
                            // it sets filtered, the for loop stops right after this item.
                            items = FilterItems(items, ref index, ref limit, ref filtered);
                            break;
                        case NodeKind13.Repeat:
                            TextPlacement placement = ((RepeatNode2)items[index]).operand;
                            width = placement.offset;
                            // A matching border with a nonzero weight on the side that fits the
                            // current element's style saturates total, so every later measured
                            // item sets limit to 1073741823 and ends the loop.
                            if (GetTokenizer().GetCurrentElement().Style == LineStyle4.Horizontal)
                            {
                                if (GetTokenizer().GetCurrentElement().Border == placement.horizontal.BorderValue && placement.horizontal.Weight != 0)
                                {
                                    total = 1073741823;
                                }
                            }
                            else if (GetTokenizer().GetCurrentElement().Style == LineStyle4.Vertical)
                            {
                                if (GetTokenizer().GetCurrentElement().Border == placement.vertical.BorderValue && placement.vertical.Weight != 0)
                                {
                                    total = 1073741823;
                                }
                            }
                            // Only repeats of at least 100 count as measured. Smaller ones add
                            // their offset to total without moving limit.
                            if (((RepeatNode2)items[index]).repeat >= 100)
                            {
                                measured = true;
                            }
                            break;
                        case NodeKind13.Resource:
                            width = GetIndex((ResourceHolder4)items[index]);
                            break;
                        default:
                            width = GetItemIndex(items[index]);
                            break;
                    }
                    break;
                }

                if (!filtered && !measured && total < 1073741823)
                {
                    total += width;
                }
                if (filtered)
                {
                    break;
                }
                if (measured)
                {
                    if (total < 1073741823)
                    {
                        total += width;
                        limit = total;
                    }
                    else
                    {
                        limit = 1073741823;
                        break;
                    }
                }
            }
            AdjustIndex(ref limit);
        }

        if (GetScanner().GetRangeTable() == null)
        {
            // The shifted case needs a nonzero LimitSlot18 and a Start that lies beyond
            // CounterSlot45 when that counter is not negative, or beyond its negation otherwise.
            bool shifted = GetScanner().GetLimitSlot18() != 0 && (GetScanner().GetCounterSlot45() >= 0 && evnd.Start + 2 > GetScanner().GetCounterSlot45() || evnd.Start + 1 < -GetScanner().GetCounterSlot45());
            if (shifted)
            {
                // Example: LimitSlot04 100 with LimitSlot18 12 gives height 88 and shift 12. With
                // LimitSlot18 -12, height is still 88 but shift is 0.
                height = GetScanner().GetLimitSlot04() - Math.Abs(GetScanner().GetLimitSlot18());
                shift = GetScanner().GetLimitSlot18() > 0 ? GetScanner().GetLimitSlot18() : 0;
            }
            else
            {
                height = GetScanner().GetLimitSlot04();
                shift = 0;
            }
        }
        else
        {
            // rangeIndex is the smaller of the table count and Start + 2. Example: count 5 and
            // Start 1 give rangeIndex 3, so element 2 of the starts and lengths is read. The
            // lookup needs rangeIndex to be at least 1.
            int rangeIndex = GetScanner().GetRangeTable().GetCount();
            if (evnd.Start + 2 < rangeIndex)
            {
                rangeIndex = evnd.Start + 2;
            }
            shift = GetScanner().GetRangeTable().GetStarts()[rangeIndex - 1];
            height = GetScanner().GetRangeTable().GetLengths()[rangeIndex - 1];
        }

        ResetWithOpcode(FrameOpcode.Statement);
        // Depth is set to 203 after ResetWithOpcode set it to -203. CompileBlock tests both signs
        // through Math.Abs.
        evnd.Depth = 203;
        GetScanner().SetNamedValue(NamedValue3.Option44, -1, false);
        GetScanner().SetResult(ResultCode.Kind13, limit, false);
        SetEntry(entryCount, keyword);
        GetScanner().SetResult(ResultCode.Kind14, height, false);
        GetScanner().SetResult(ResultCode.Kind15, shift, false);
        if (GetScanner().GetListSlot04() != null)
        {
            GetScanner().QueueItems(GetScanner().GetListSlot04(), ActionCode.Expression);
        }
        // The linker is flushed only when the stack is back to its last frame.
        if (frameStack.Count == 1)
        {
            GetLinker().Flush();
        }
    }

    /// <summary>
    /// Sets total to the current element's spacing plus twice the padding of the source looked up
    /// by the string length. It returns that element's children and leaves entryCount and keyword
    /// unchanged, so overrides can supply them.
    /// </summary>
    protected virtual List<ResourceBase2> BuildOperands(ref int entryCount, ref KeywordOperator keyword, ref int total)
    {
        total = GetTokenizer().GetCurrentElement().Spacing + 2 * GetScanner().GetFormatter().Lookup(GetScanner().GetStringLength()).GetSource().GetPadding();
        List<ResourceBase2> items = GetTokenizer().GetCurrentElement().GetChildren();
        return items;
    }

    private void ResetStackTop()
    {
        // Stores the current code in the top frame's value and raises the nesting level before a
        // Statement frame is opened.
        GetScanner().FrameValue(0, (int)currentState.Code);
        ScriptDecompiler scanner = GetScanner();
        int nesting = scanner.GetNesting();
        scanner.SetNesting(nesting + 1);
        EmitEndOfStatement();
    }

    private void ReadNextToken()
    {
        // The token is fetched at the current code offset past the data start. Kind, Code and
        // Values are then replaced from that token; Values is null unless the token is an
        // IntListValue.
        currentState.Position = currentState.Code + GetScanner().GetDataStart();
        IndexedReference reference = (IndexedReference)GetScanner().GetTokenAt(currentState.Position);
        currentState.Kind = reference.GetTarget();
        // The cast to char keeps only the low 16 bits of the ordinal.
        currentState.Code = (char)reference.GetOrdinal();
        currentState.Values = reference is IntListValue ? ((IntListValue)reference).GetItems() : null;
        SkipUntilVisible();
        GetScanner().PushValue(currentState.Offset);
    }

    private bool IsInlineRange()
    {
        // True when CounterSlot48 lies in 0 to 15, the same range as the high nibble computed by
        // value / 256 % 16.
        return GetScanner().GetCounterSlot48() >= 0 && GetScanner().GetCounterSlot48() < 16;
    }

    /// <summary>
    /// Fills operand slot of the last child, which must be a StateNode that the caller has already
    /// appended. When the operand is not a plain value, a nested Operand frame is opened instead
    /// and the slot is left unset.
    /// </summary>
    private void EmitValue(int slot)
    {
        int value;
        int last = evnd.Children.Count - 1;
        StateNode node = (StateNode)evnd.Children[last];
        ScanUntilSeparator();
        while (true)
        {
            switch (currentState.Kind)
            {
                case TokenKind3.Variable:
                case TokenKind3.Parameter:
                case TokenKind3.Resolved:
                    // A resolved register equal to 32768 makes the loop read the next token and
                    // try again.
                    value = GetScanner().ResolveRegister(currentState.Code);
                    if (value == 32768)
                    {
                        ReadNextToken();
                        ScanUntilSeparator();
                        continue;
                    }
                    break;
                case TokenKind3.Label:
                    ReadLabel();
                    // A label is resolved to a depth and then sent round the loop again as a
                    // Resolved token, so it passes through ResolveRegister.
                    currentState.Code = (char)GetDepth();
                    currentState.Kind = TokenKind3.Resolved;
                    continue;
                case TokenKind3.Constant:
                    ReadConstant();
                    value = GetDepth();
                    break;
                case TokenKind3.Immediate:
                    value = currentState.Code;
                    break;
                case TokenKind3.Address:
                    ReadAddressToken();
                    // Dividing by 4096 drops the low 12 bits of the address, so the slot gets bits
                    // 12 to 23. Those are the same nibble and byte that ReadAddress puts in its
                    // first pair.
                    value = GetDepth() / 4096;
                    break;
                default:
                    GetScanner().PushValue(currentState.Offset);
                    Advance();
                    // The frame value packs slot and child index as slot * 1024 + last. Example:
                    // slot 2 and last 5 give 2053, which splits back as 2053 / 1024 = 2 and 2053 %
                    // 1024 = 5 while last stays under 1024.
                    GetScanner().FrameValue(0, slot * 1024 + last);
                    ScriptDecompiler scanner = GetScanner();
                    int nesting = scanner.GetNesting();
                    scanner.SetNesting(nesting + 1);
                    ResetWithOpcode(FrameOpcode.Operand);
                    return;
            }
            break;
        }
        // The high part is value / 256 % 16 and the low part is value % 256. Example: 419 gives 1
        // and 163. From 28672 upward, with an inline range, CounterSlot48 replaces the nibble;
        // 28700 with counter 5 gives 5 and 28.
        node.SetSlot(slot, new PairedByteElement((byte)(value >= 28672 && IsInlineRange() ? GetScanner().GetCounterSlot48() : value / 256 % 16), (byte)(value % 256), false));
    }

    private void AppendLiteral(int code)
    {
        // Codes of 32768 and above add no node and only read the next token.
        bool resolve = code >= 32768;
        if (resolve)
        {
            ReadNextToken();
        }
        else
        {
            byte high = (byte)(code / 256 % 16);
            byte low = (byte)(code % 256);
            // The node kind is offset from Literal by the top nibble of codes below 28672.
            // Example: 9029 gives Literal + 2, with high 3 and low 69.
            StateNode node = new StateNode(NodeKind13.Literal + (code >= 28672 ? 0 : code / 4096), NodeMode.Default);
            node.SetFirstSlot(code >= 28672 ? new PairedByteElement(IsInlineRange() ? (byte)GetScanner().GetCounterSlot48() : high, low, false) : new PairedByteElement(high, low, false));
            evnd.Children.Add(node);
        }
    }

    /// <summary>
    /// Applies the current code as the mode of a trailing ModeSwitch node. With no children, or any
    /// other last child, a diagnostic statement is written instead.
    /// </summary>
    private void ApplyLastValue()
    {
        if (evnd.Children.Count > 0)
        {
            StateNode last = evnd.Children[evnd.Children.Count - 1] as StateNode;
            bool isModeSwitch = last != null && last.GetCategory() == NodeKind13.ModeSwitch;
            if (isModeSwitch)
            {
                last.SetMode((NodeMode)currentState.Code);
                return;
            }
        }
        GetScanner().BeginStatement(StringDecoder2.GetString(1579605524));
        GetScanner().AddLine(StringDecoder2.GetString(1579605703), true).FinishStatement();
    }

    /// <summary>
    /// Reads an address and splits it into two byte pairs. The direct form reads an address token
    /// straight away. The other form scans and accepts a variable or parameter resolved through
    /// ResolveAddress, or an address token; any other token sets depth to -1.
    /// </summary>
    protected ValuePair5 ReadAddress(bool direct)
    {
        if (direct)
        {
            ReadAddressToken();
        }
        else
        {
            ScanUntilSeparator();
            TokenKind3 kind = currentState.Kind;
            if (kind == TokenKind3.Variable || kind == TokenKind3.Parameter)
            {
                SetDepth(GetScanner().ResolveAddress(currentState.Code));
            }
            else if (kind == TokenKind3.Address)
            {
                ReadAddressToken();
            }
            else
            {
                SetDepth(-1);
            }
        }

        // A negative address is reported together with the token offset and then treated as 0, so
        // a pair is always returned.
        bool invalid = GetDepth() < 0;
        if (invalid)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579605639));
            GetScanner().AddLine(StringDecoder2.GetString(1579605666), true).AddLine(StringDecoder2.GetString(1579604334), false).AddLine(StringDecoder2.GetString(1579604268), false).AddLine(StringDecoder2.GetString(1579604460), false).AddLine(StringDecoder2.GetString(1579604369), false).AddLine(StringDecoder2.GetString(1579604052), false).FinishStatement();
            GetScanner().PushValueLine(currentState.Offset);
            SetDepth(0);
        }

        // The first pair holds bits 20-23 and 12-19 and the second holds bits 8-11 and 0-7.
        // Example: 0x123456 gives (1, 0x23) and (4, 0x56).
        ValuePair5 pair = new ValuePair5(new PairedByteElement((byte)(GetDepth() / 1048576 % 16), (byte)(GetDepth() / 4096 % 256), false), new PairedByteElement((byte)(GetDepth() / 256 % 16), (byte)(GetDepth() % 256), false));
        return pair;
    }

    private void EmitAddressInstruction()
    {
        StateNode node = new StateNode(NodeKind13.Address, NodeMode.Default);
        // The node is appended before EmitValue(0), because EmitValue writes into the last child.
        evnd.Children.Add(node);
        node.SetPrimaryState(ReadAddress(true));
        EmitValue(0);
    }

    private void EmitSlotInstruction()
    {
        // A legacy token is reported, but the instruction is still built.
        bool legacy = currentState.Kind == TokenKind3.Legacy;
        if (legacy)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579603991)).AppendName(StringDecoder2.GetString(1579595416)).AppendText(StringDecoder2.GetString(1579604001));
            GetScanner().AddLine(StringDecoder2.GetString(1579604161), true).AddLine(StringDecoder2.GetString(1579604103), false).FinishStatement();
        }
        StateNode node = new StateNode(NodeKind13.Slot, NodeMode.Default);
        evnd.Children.Add(node);
        ReadConstant();
        // The constant is split the same way as EmitValue splits its value, including the
        // CounterSlot48 substitution.
        node.SetAuxiliary(new PairedByteElement((byte)(GetDepth() >= 28672 && IsInlineRange() ? GetScanner().GetCounterSlot48() : GetDepth() / 256 % 16), (byte)(GetDepth() % 256), false));
        EmitValue(0);
    }

    /// <summary>
    /// Starts the four-section declaration that EmitDeclaration completes. The section counter is
    /// set to 0 before the first Declaration frame is opened.
    /// </summary>
    private void EmitNewBlock()
    {
        evnd.Children.Add(new ListContainer());
        ScriptDecompiler scanner = GetScanner();
        int nesting = scanner.GetNesting();
        scanner.SetNesting(nesting + 1);
        GetScanner().FrameValue(-1, 0);
        ResetWithOpcode(FrameOpcode.Declaration);
        Advance();
    }

    /// <summary>
    /// Stores the finished section list in the ListContainer at the end of the children. Counter
    /// values 0 to 3 select inputs, outputs, constants and variables in that order.
    /// </summary>
    private void EmitDeclaration()
    {
        GetScanner().EndScope();
        List<ResourceBase2> items = TakeStatementList(null);
        ListContainer container = (ListContainer)evnd.Children[evnd.Children.Count - 1];
        switch (GetScanner().FrameValue(-1))
        {
            case 0:
                container.SetInputs(items);
                break;
            case 1:
                container.SetOutputs(items);
                break;
            case 2:
                container.SetConstants(items);
                break;
            case 3:
                container.SetVariables(items);
                // After the variables section, nesting is lowered and no new frame is opened.
                // Earlier sections raise the counter and open the next Declaration frame.
                ScriptDecompiler scanner = GetScanner();
                int nesting = scanner.GetNesting();
                scanner.SetNesting(nesting - 1);
                return;
        }
        GetScanner().FrameValue(-1, GetScanner().FrameValue(-1) + 1);
        ResetWithOpcode(FrameOpcode.Declaration);
        Advance();
    }

    /// <summary>
    /// A Primary token targets slot 1 and any other token targets slot 2 of a trailing node with an
    /// extended kind. That node is reused while the chosen context still has kind None.
    /// </summary>
    private void EmitListInstruction()
    {
        StateNode node;
        ContextHolder4 context = null;
        Kind2 kind = Kind2.None;
        int slot = 0;
        if (evnd.Children.Count > 0)
        {
            node = evnd.Children[evnd.Children.Count - 1] as StateNode;
            bool extended = node != null && node.HasExtendedKind();
            if (extended)
            {
                context = currentState.Kind == TokenKind3.Primary ? node.GetSecondSlot() : node.GetThirdSlot();
                slot = currentState.Kind == TokenKind3.Primary ? 1 : 2;
                kind = context.GetContext();
            }
        }
        // A new node is created when there is no usable trailing node, or when the chosen slot
        // already holds a kind. Only the second case is reported.
        bool create = context == null || kind != Kind2.None;
        if (create)
        {
            node = new StateNode();
            evnd.Children.Add(node);
            slot = currentState.Kind == TokenKind3.Primary ? 1 : 2;
            if (kind != Kind2.None)
            {
                if (currentState.Kind == TokenKind3.Primary)
                {
                    GetScanner().BeginStatement(StringDecoder2.GetString(1579604801));
                    GetScanner().AddLine(StringDecoder2.GetString(1579604840), true);
                }
                else
                {
                    GetScanner().BeginStatement(StringDecoder2.GetString(1579604762));
                    GetScanner().AddLine(StringDecoder2.GetString(1579604771), true);
                }
                GetScanner().FinishStatement();
            }
        }
        EmitValue(slot);
    }

    /// <summary>
    /// The low byte of the code decides what follows. Counts of 3 and above read two addresses.
    /// count % 3 of 0 reads an offset, 1 stores 1073741824 and 2 stores 0. Example: count 4 gives
    /// two addresses and offset 1073741824.
    /// </summary>
    private void StoreTerminalPair()
    {
        byte count = (byte)currentState.Code;
        bool hasPayload = evnd.Payload != null;
        if (hasPayload)
        {
            // When a payload already exists, the operands are still read so the token position
            // moves past them. Then the duplicate is reported.
            if (count >= 3)
            {
                ReadAddress(false);
                ReadAddress(false);
            }
            if (count % 3 == 0)
            {
                ReadOffset();
            }
            GetScanner().BeginStatement(StringDecoder2.GetString(1579604973));
            GetScanner().AddLine(StringDecoder2.GetString(1579604871), true).AddLine(StringDecoder2.GetString(1579604549), false).AddLine(StringDecoder2.GetString(1579604494), false).FinishStatement();
        }
        else
        {
            evnd.Payload = new ChildBinding();
            // The children gathered so far become the payload's primary list and the frame's list
            // is cleared, so later nodes form the secondary part.
            evnd.Payload.SetPrimary(new ItemListHolder(new List<ResourceBase2>(evnd.Children)));
            evnd.Children.Clear();
            if (count >= 3)
            {
                evnd.Payload.SetLeftState(ReadAddress(false));
                evnd.Payload.SetRightState(ReadAddress(false));
            }
            switch (count % 3)
            {
                case 0:
                    ReadOffset();
                    evnd.Payload.SetOffset(GetDepth());
                    break;
                case 1:
                    evnd.Payload.SetOffset(1073741824);
                    break;
                case 2:
                    evnd.Payload.SetOffset(0);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the frame's list, with node appended, or the payload wrapped by BuildWrappedList,
    /// and then pops the frame. Callers get the list after the frame is gone.
    /// </summary>
    protected List<ResourceBase2> TakeStatementList(StateNode node)
    {
        List<ResourceBase2> items;
        if (evnd.Payload != null)
        {
            items = BuildWrappedList(node);
        }
        else
        {
            if (node != null)
            {
                evnd.Children.Add(node);
            }
            items = evnd.Children;
        }
        PopFrame();
        return items;
    }

    protected virtual List<ResourceBase2> BuildWrappedList(StateNode node)
    {
        evnd.Payload.SetSecondary(new ItemListHolder(evnd.Children));
        List<ResourceBase2> items;
        if (node == null)
        {
            // With no closing node, the result holds only the payload.
            items = new List<ResourceBase2>();
            items.Add(evnd.Payload);
        }
        else
        {
            // GetRange returns a new one-item list with the first primary item, which is expected
            // to be a BranchStart. A call statement is written when it is not. The item is then
            // removed from the primary list, giving the result start, payload, node.
            items = ((ItemListHolder)evnd.Payload.GetPrimary()).GetItems().GetRange(0, 1);
            bool unexpected = items[0].GetCategory() != NodeKind13.BranchStart;
            if (unexpected)
            {
                GetScanner().WriteCallStatement(StringDecoder2.GetString(1580719903));
            }
            ((ItemListHolder)evnd.Payload.GetPrimary()).GetItems().RemoveAt(0);
            items.Add(evnd.Payload);
            items.Add(node);
        }
        return items;
    }

    protected virtual void CompileBranchStatement()
    {
        NodeKind13 kind = (NodeKind13)currentState.Code;
        // A BranchEnd only closes a frame opened for Branch. Otherwise it is reported after its
        // address is read in a Statement frame, or handled by WriteHeader in any other frame.
        bool misplaced = kind == NodeKind13.BranchEnd && GetScanner().GetOpcode() != FrameOpcode.Branch;
        if (misplaced)
        {
            if (GetScanner().GetOpcode() == FrameOpcode.Statement)
            {
                ReadAddress(false);
                GetScanner().BeginStatement(StringDecoder2.GetString(1579637272)).AppendName(StringDecoder2.GetString(1580719903));
                GetScanner().AddLine(StringDecoder2.GetString(1579604530), true).FinishStatement();
            }
            else
            {
                WriteHeader();
            }
        }
        else
        {
            StateNode node = new StateNode(kind);
            node.SetPrimaryState(ReadAddress(false));
            if (kind == NodeKind13.BranchStart)
            {
                // The Branch frame is pushed before the start node is added, so the node becomes
                // the first child of the new frame. BuildWrappedList expects it to be there.
                ResetWithOpcode(FrameOpcode.Branch);
                evnd.Children.Add(node);
            }
            else
            {
                // Any kind other than BranchStart closes the frame with this node. The collected
                // list is wrapped in a Conditional node in the parent frame.
                List<ResourceBase2> items = TakeStatementList(node);
                GetScanner().EndScope();
                node = new StateNode(NodeKind13.Conditional);
                node.SetFirstSlot(new ItemListHolder(items));
                evnd.Children.Add(node);
            }
        }
    }

    /// <summary>
    /// Hook called at the start of CompileCallStatement. It does nothing here.
    /// </summary>
    protected virtual void OnBeforeStatement()
    {
    }

    /// <summary>
    /// Closes the current frame and lays out a call. When the enclosing frame's Depth is the
    /// negation of the closed one, that frame is first taken as a header and a second frame is
    /// closed for the body. A negative depth wraps the emitter output in Open and Close markers.
    /// Otherwise the body is measured, wrapped to fit, centred and placed with its header.
    /// </summary>
    private void CompileCallStatement()
    {
        OnBeforeStatement();
        KeywordOperator body;
        List<ResourceBase2> items;
        KeywordOperator header;
        int available, prefixWidth, bodyWidth, gap;
        bool inline;
        BaseNode entry = GetEntry(evnd.Depth);
        TokenType trailing;
        bool overflow = CheckRegisterOverflow();
        int depth = evnd.Depth;
        inline = false;
        items = TakeStatementList(null);
        header = null;

        // For example, an inner Depth of 102 closed inside a frame at -102 takes this path. The
        // header is laid out, then entry, overflow, depth and items are read again from the next
        // frame.
        if (evnd.Depth == -depth)
        {
            CheckLeadingToken();
            GetEmitter().SetInput(items);
            GetEmitter().SetMode(2);
            GetEmitter().SetFlag(false);
            GetEmitter().Run();
            header = GetScanner2().Layout(GetEmitter().GetResult(), 0, FilterMode.Natural);
            UpdateEntry(header, BaseNode.NodeState.Measured);
            GetScanner().EndScope();
            ScriptDecompiler scanner = GetScanner();
            int nesting = scanner.GetNesting();
            scanner.SetNesting(nesting - 1);
            // inline can only become true here, so header is non-null whenever inline is true.
            inline = GetScanner().FrameValue(0) == 1;
            entry = GetEntry(evnd.Depth);
            overflow = CheckRegisterOverflow();
            depth = evnd.Depth;
            items = TakeStatementList(null);
        }

        if (depth < 0)
        {
            evnd.Children.Add(new PixelFormat2(GetScanner().GetLimitSlot02(), ColumnSpec.Open));
            GetEmitter().SetInput(items);
            GetEmitter().SetMode(2);
            // The flag passed to the emitter is taken from the Depth of the frame that is current
            // after the pop.
            GetEmitter().SetFlag(evnd.Depth > 0);
            GetEmitter().Run();
            evnd.Children.AddRange(GetEmitter().GetResult());
            evnd.Children.Add(new PixelFormat2(GetScanner().GetLimitSlot02(), ColumnSpec.Close));
            evnd.SetFlags(1000);
            GetScanner().EndScope();
        }
        else
        {
            if (header == null)
            {
                CheckLeadingToken();
            }
            GetEmitter().SetInput(items);
            GetEmitter().SetMode(0);
            GetEmitter().SetFlag(false);
            GetEmitter().Run();
            items = GetEmitter().GetResult();
            StartPendingList();
            body = GetScanner2().Layout(items, 0, FilterMode.Natural);
            items = body.GetChildren();
            List<ResourceBase2> pending = null;
            List<ResourceBase2> extra = null;
            TakePendingList(ref pending, ref extra);
            bodyWidth = body.Width;
            available = GetScanner().GetLimitSlot15();
            int indent = GetScanner().GetLimitSlot16();
            indent = Combine(indent, available);
            // A register overflow, or a missing header, removes the header from the width budget.
            prefixWidth = header == null | overflow ? 0 : header.Width;
            int prefixTotal = header == null | overflow ? 0 : prefixWidth + GetEmitter().GetWidth(0);
            // Example: available 80, body 70 and prefixTotal 15 give 85, which is over budget.
            // With a left side of 8, 70 - 8 + 15 = 77 fits, so the header is kept and the body is
            // wrapped to 65.
            if (bodyWidth + prefixTotal > available)
            {
                bool keepHeader = prefixWidth != 0 && (bodyWidth - body.Secondary.GetSide(BorderSpec.Left) + prefixTotal <= available || body.Secondary.GetSide(BorderSpec.Top) != 0 || body.Secondary.GetSide(BorderSpec.Right) != 0 || body.Secondary.GetSide(BorderSpec.Bottom) != 0);
                if (keepHeader)
                {
                    body.Dispose();
                    body = GetScanner2().Layout(items, available - prefixTotal, FilterMode.Wrap);
                }
                else
                {
                    // The header is dropped from the row, and the body is wrapped only if it is
                    // wider than the space on its own.
                    prefixWidth = 0;
                    if (bodyWidth > available)
                    {
                        body.Dispose();
                        body = GetScanner2().Layout(items, available, FilterMode.Wrap);
                    }
                }
                bodyWidth = body.Width;
            }
            UpdateEntry(body, BaseNode.NodeState.Measured);
            // The gap is derived by HalfRoundUp from the width left over. With a prefix, it is
            // worked out again from the space left after the prefix when it falls below twice the
            // prefix width. Example: prefix 20 means the check is gap < 40.
            gap = FixedPointMath.HalfRoundUp(available - bodyWidth);
            if (prefixWidth > 0 && gap < 2 * prefixWidth)
            {
                gap = FixedPointMath.HalfRoundUp(available - bodyWidth - prefixWidth);
                if (items.Count > 0 && items[0] is RepeatNode2)
                {
                    gap = 0;
                }
            }
            evnd.Children.Add(new ChildSelector2(GetScanner().GetCounterSlot12()));
            // The leading and trailing token types depend on whether gap plus indent stays within
            // LimitSlot14. An inline header always takes the first choice.
            bool fits = gap + indent <= GetScanner().GetLimitSlot14() | inline;
            TokenType leading = fits ? TokenType.Option3 : TokenType.Option5;
            trailing = fits ? TokenType.Option4 : TokenType.Option6;
            if (inline && prefixWidth == 0)
            {
                PlaceNode(entry, ref header, 0);
                evnd.Children.Add(new ChildSelector2(10000));
            }
            else
            {
                evnd.Children.Add(RepeatNode2.Create(GetScanner().GetPlacement(leading), leading));
            }
            if (prefixWidth != 0)
            {
                // The spacing fills whatever remains after the body, the prefix and the gap. An
                // inline header goes before the body and its gap is dropped; otherwise the header
                // follows the body.
                LeadingSpacing spacing = new LeadingSpacing(available - bodyWidth - prefixWidth - gap);
                List<ResourceBase2> parts = new List<ResourceBase2>();
                if (inline)
                {
                    parts.Add(header);
                    parts.Add(spacing);
                    parts.Add(body);
                    gap = 0;
                }
                else
                {
                    parts.Add(body);
                    parts.Add(spacing);
                    parts.Add(header);
                }
                body = GetScanner2().Layout(parts, 0, FilterMode.Natural);
            }
            if (GetOptions().GetDisplay().ShowMarkers())
            {
                body.GetChildren().Insert(0, new PixelFormat2(GetScanner().GetLimitSlot02(), ColumnSpec.Open));
                body.GetChildren().Add(new PixelFormat2(GetScanner().GetLimitSlot02(), ColumnSpec.Close));
            }
            PlaceNode(entry, ref body, gap);
            // A header that was not merged into the row is placed on its own, right-aligned at
            // available - header.Width. The trailing repeat is then suppressed.
            if (header != null && prefixWidth == 0 && !inline)
            {
                evnd.Children.Add(new ChildSelector2(10000));
                PlaceNode(entry, ref header, available - header.Width);
                trailing = null;
            }
            AppendPending(pending, extra);
            evnd.Children.Add(new ChildSelector2(GetScanner().GetCounterSlot13()));
            if (trailing != null)
            {
                evnd.Children.Add(RepeatNode2.Create(GetScanner().GetPlacement(trailing), trailing));
            }
            FinishCall();
        }
    }

    /// <summary>
    /// The pending list is created before layout and taken afterwards by TakePendingList.
    /// AppendPending needs it to be non-null.
    /// </summary>
    protected virtual void StartPendingList()
    {
        pendingItems = new List<ResourceBase2>();
    }

    /// <summary>
    /// Hands over the pending list and clears the field. extra is left untouched here.
    /// </summary>
    protected virtual void TakePendingList(ref List<ResourceBase2> pending, ref List<ResourceBase2> extra)
    {
        pending = pendingItems;
        pendingItems = null;
    }

    protected virtual void AppendPending(List<ResourceBase2> pending, List<ResourceBase2> extra)
    {
        // Pending items are added after the body and header placement and before the closing
        // selector.
        if (pending.Count > 0)
        {
            evnd.Children.AddRange(pending);
        }
    }

    private bool CheckRegisterOverflow()
    {
        // Registers 2, 18 and 34 must have sources of at least 22, and registers 3, 19 and 35 at
        // least 13. The first failing group is reported, the registers are reset, and true is
        // returned so the header width is ignored.
        bool wide = GetScanner().GetFormatter().Lookup(GetScanner().GetRegisterSymbol(2)).GetSourceLength() < 22 || GetScanner().GetFormatter().Lookup(GetScanner().GetRegisterSymbol(18)).GetSourceLength() < 22 || GetScanner().GetFormatter().Lookup(GetScanner().GetRegisterSymbol(34)).GetSourceLength() < 22;
        if (wide)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579604730));
            GetScanner().AddLine(StringDecoder2.GetString(1579604640), true).AddLine(StringDecoder2.GetString(1579558251), false).AddLine(StringDecoder2.GetString(1579558162), false).FinishStatement();
            ResetRegisters();
            return true;
        }
        bool narrow = GetScanner().GetFormatter().Lookup(GetScanner().GetRegisterSymbol(3)).GetSourceLength() < 13 || GetScanner().GetFormatter().Lookup(GetScanner().GetRegisterSymbol(19)).GetSourceLength() < 13 || GetScanner().GetFormatter().Lookup(GetScanner().GetRegisterSymbol(35)).GetSourceLength() < 13;
        if (narrow)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579558357));
            GetScanner().AddLine(StringDecoder2.GetString(1579558300), true).AddLine(StringDecoder2.GetString(1579557959), false).AddLine(StringDecoder2.GetString(1579557902), false).FinishStatement();
            ResetRegisters();
            return true;
        }
        return false;
    }

    private void CheckLeadingToken()
    {
        ScanLoop();
        // Anything other than an Open token after the scan is reported together with its offset.
        if (currentState.Kind != TokenKind3.Open)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579557938));
            GetScanner().AddLine(StringDecoder2.GetString(1579558120), true).AddLine(StringDecoder2.GetString(1579558058), false);
            GetScanner().PushValueLine(currentState.Offset);
        }
    }

    /// <summary>
    /// Ends a call layout. Start of the current frame is advanced by 3, and a Depth 102 frame is
    /// pushed with the footer and extent. That frame is then closed, and the linker is flushed at
    /// the last frame.
    /// </summary>
    private void FinishCall()
    {
        bool misplaced = GetScanner().GetOpcode() != FrameOpcode.Statement;
        if (misplaced)
        {
            GetScanner().WriteCallStatement(StringDecoder2.GetString(1580726235));
        }
        GetScanner().EndScope();
        evnd.Start += 3;
        PushFrame();
        evnd.Depth = 102;
        evnd.SetFlags(1000);
        WriteFooter();
        evnd.SetExtent(GetTokenizer().GetExtent());
        // Start packs clamped counter 55 times 64 and clamped counter 56 times 65536 plus the
        // extent. Example: 2, 1 and extent 10 give 128 + 65536 + 10 = 65674.
        evnd.Start = ClampToByte(GetScanner().GetCounterSlot55()) * 64 + ClampToByte(GetScanner().GetCounterSlot56()) * 65536 + GetTokenizer().GetExtent();
        CloseFrame();
        if (frameStack.Count == 1)
        {
            GetLinker().Flush();
        }
    }

    protected virtual string BuildLabel(bool quoted)
    {
        // The quoted form appends a second decoded string to the first one. The unquoted form adds
        // an empty string.
        string label = StringDecoder2.GetString(1579558738) + (quoted ? StringDecoder2.GetString(1579558776) : string.Empty);
        return label;
    }

    protected virtual void ReportFormattedError()
    {
        OutputWriter writer = GetScanner().GetWriter().AppendName(StringDecoder2.GetString(1581229856)).AppendText(StringDecoder2.GetString(1579591038)).AppendName(StringDecoder2.GetString(1579590925)).AppendText(StringDecoder2.GetString(1579590913));
        // The current token state is written after the name and text parts and is followed by a
        // closing single quote.
        writer.AppendState(currentState).AppendChar('\'');
    }
}
