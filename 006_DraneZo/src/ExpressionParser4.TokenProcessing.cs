/*
 * Closes groups and builds boxes, rows and nodes from the current frame's children. ProcessToken
 * switches on the scanner's current group code to decide how a closing group is finished, and most
 * branches end by storing a result in evod and routing it through AttachValue. State is shared
 * through evnd (the current frame, with Depth and Children), evod (the value just built),
 * currentState (Token, Command, Modifier), pendingItems and the scanner's saved-value stack.
 * Openers such as BeginToken, ReadTerminator and HandleOpen store values and push a frame. The
 * matching ProcessToken branch calls EndScope, moves the save pointer back by the count it needs,
 * reads GetSavedValue from index 0 upward, and pops the frame.
 */
using System;
using System.Collections.Generic;

internal partial class ExpressionParser4 : HookBase
{
    /// <summary>
    /// Builds a statement for the current group and queues codes for it. For GroupCode.Bottom it
    /// only writes the current state and a single line. For every other group it pushes the current
    /// token first, then queues one or two codes with ActionCode.Inserted. The writer character or
    /// escaped text chosen in the switch is written before the shared trailing text.
    /// </summary>
    protected void WriteHeader()
    {
        if (GetScanner().GetCurrentGroup() == GroupCode.Bottom)
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579637272)).WriteState(currentState);
            GetScanner().AddLine(StringDecoder2.DecodeString(1579600000), true);
            GetScanner().FinishStatement();
        }
        else
        {
            GetScanner().PushValue(currentState.Token);
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579610696));
            // Codes are queued in the order they are added. MathLeft is the only case that queues
            // two codes: the offset right code first, then 3118.
            List<int> codes = new List<int>();
            switch (GetScanner().GetCurrentGroup())
            {
                case GroupCode.SemiSimple:
                    // The group end code is offset by 4095, so an end code of 5 queues 4100.
                    // MathLeft applies the same offset to GetRightCode.
                    codes.Add(4095 + GetScanner().GetGroupEndCode());
                    GetScanner().GetWriter().WriteEscaped(StringDecoder2.DecodeString(1579595320));
                    break;
                case GroupCode.MathShift:
                    codes.Add(804);
                    GetScanner().GetWriter().WriteChar('$');
                    break;
                case GroupCode.MathLeft:
                    codes.Add(4095 + GetScanner().GetRightCode());
                    codes.Add(3118);
                    GetScanner().GetWriter().WriteEscaped(StringDecoder2.DecodeString(1579600707));
                    break;
                default:
                    codes.Add(637);
                    GetScanner().GetWriter().WriteChar('}');
                    break;
            }
            GetScanner().GetWriter().Write(StringDecoder2.DecodeString(1579610713));
            GetScanner().QueueItems(codes, ActionCode.Inserted);
            GetScanner().AddLine(StringDecoder2.DecodeString(1579600726), true).AddLine(StringDecoder2.DecodeString(1579600667), false).AddLine(StringDecoder2.DecodeString(1579600688), false).AddLine(StringDecoder2.DecodeString(1579600889), false).AddLine(StringDecoder2.DecodeString(1579600831), false);
            GetScanner().FinishStatement();
        }
    }

    /// <summary>
    /// Finishes the innermost group according to the scanner's current group code. Simple and
    /// Output groups only end the scope or reset the linker. Box groups go through
    /// CompleteExpression, and Insert, VCenter and Math build their node here. Any group code not
    /// listed falls to a generic call statement.
    /// </summary>
    private void ProcessToken()
    {
        switch (GetScanner().GetCurrentGroup())
        {
            case GroupCode.Simple:
                GetScanner().EndScope();
                break;
            case GroupCode.Bottom:
                GetScanner().BeginStatement(StringDecoder2.DecodeString(1579600508));
                GetScanner().AddLine(StringDecoder2.DecodeString(1579600393), true).AddLine(StringDecoder2.DecodeString(1579600440), false);
                GetScanner().FinishStatement();
                break;
            case GroupCode.SemiSimple:
            case GroupCode.MathShift:
            case GroupCode.MathLeft:
                ReadListItem();
                break;
            case GroupCode.HBox:
                CompleteExpression(0);
                break;
            case GroupCode.AdjustedHBox:
                // The AdjustedHBox case gets a fresh pendingItems list before the box is
                // completed. AddLiteral appends that list after the box when the outer frame's
                // depth magnitude is 1, then sets the field back to null.
                pendingItems = new List<ResourceBase2>();
                CompleteExpression(0);
                break;
            case GroupCode.VBox:
                FlushExpression();
                CompleteExpression(0);
                break;
            case GroupCode.VTop:
                FlushExpression();
                // Mode 4 makes CompleteExpression move the built box's Start to that of its first
                // child, leaving the box's end unchanged.
                CompleteExpression(4);
                break;
            case GroupCode.Insert:
                {
                    // Pairs with ReadTerminator, which saved one value and opened an Insert undo
                    // frame. Placement, offsetY and count are read before EndScope is called and
                    // are copied into the new node afterwards.
                    FlushExpression();
                    TextPlacement placement = GetScanner().GetRequestSlot11();
                    int offsetY = GetScanner().GetLimitSlot07();
                    int count = GetScanner().GetCounterSlot46();
                    GetScanner().EndScope();
                    ScriptDecompiler scanner = GetScanner();
                    // Only one saved value is consumed here, so the pointer moves back by 1 and
                    // index 0 holds the value ReadTerminator stored.
                    scanner.SetSavePointer(scanner.GetSavePointer() - 1);
                    TagWriterElement row = GetScanner2().BuildRow(evnd.Children, 0, true);
                    PopFrame();
                    // ReadTerminator stores 255 only for a VAdjust command, and it turns a scanned
                    // 255 into 0. So values below 255 build a StyleState2 carrying the flags, and
                    // 255 builds a plain ContainerOperator.
                    if (GetScanner().GetSavedValue(0) < 255)
                    {
                        StyleState2 state = new StyleState2();
                        state.SetFlags((byte)GetScanner().GetSavedValue(0));
                        // The horizontal offset is the end of the built row. A row with Start 10
                        // and Length 25 gives an OffsetX of 35.
                        state.SetOffsetX(row.Start + row.Length);
                        state.SetChildren(row.GetChildren());
                        state.SetPayload(placement);
                        state.SetOffsetY(offsetY);
                        state.SetCount(count);
                        evnd.Children.Add(state);
                    }
                    else
                    {
                        ContainerOperator container = new ContainerOperator();
                        container.SetChildren(row.GetChildren());
                        evnd.Children.Add(container);
                    }
                    // The row is disposed after its children have been handed to the new node. The
                    // linker is flushed only when no enclosing frame remains.
                    row.Dispose();
                    if (frameStack.Count == 0)
                        GetLinker().Flush();
                    break;
                }
            case GroupCode.Output:
                GetLinker().Reset();
                break;
            case GroupCode.Disc:
                GetScanner().EndScope();
                CompileBlock();
                break;
            case GroupCode.Align:
                GetScanner().PushValue(currentState.Token);
                // The current token is pushed, then replaced by the line end code offset by 4095.
                // The replaced token is what PushValueSpecial receives after the statement lines
                // are added.
                currentState.Token = 4095 + GetScanner().GetLineEndCode();
                GetScanner().BeginStatement(StringDecoder2.DecodeString(1579610696)).WriteEscaped(StringDecoder2.DecodeString(1580671752)).Write(StringDecoder2.DecodeString(1579610713));
                GetScanner().AddLine(StringDecoder2.DecodeString(1579600610), true);
                GetScanner().PushValueSpecial(currentState.Token);
                break;
            case GroupCode.NoAlign:
                FlushExpression();
                GetScanner().EndScope();
                ReadSubformula();
                break;
            case GroupCode.VCenter:
                {
                    FlushExpression();
                    GetScanner().EndScope();
                    ScriptDecompiler scanner = GetScanner();
                    // Two saved values are consumed. Index 1 is passed to BuildRow and index 0 is
                    // compared with 1 to form its flag.
                    scanner.SetSavePointer(scanner.GetSavePointer() - 2);
                    TagWriterElement row = GetScanner2().BuildRow(evnd.Children, GetScanner().GetSavedValue(1), GetScanner().GetSavedValue(0) == 1);
                    PopFrame();
                    StateNode node = new StateNode(NodeKind13.VCenter, NodeMode.None);
                    node.SetFirstSlot(new DisposableHolder(row));
                    evnd.Children.Add(node);
                    break;
                }
            case GroupCode.MathChoice:
                EmitDeclaration();
                break;
            case GroupCode.Math:
                {
                    GetScanner().EndScope();
                    ScriptDecompiler scanner = GetScanner();
                    scanner.SetSavePointer(scanner.GetSavePointer() - 1);
                    // The saved value packs two numbers. The remainder mod 1024 is the index of
                    // the target child, and the quotient is the slot number. For example, 2051
                    // selects child 3 (2051 % 1024) and slot 2 (2051 / 1024).
                    int slot = GetScanner().GetSavedValue(0);
                    ItemListHolder holder = new ItemListHolder(TakeStatementList(null));
                    StateNode target = (StateNode)evnd.Children[slot % 1024];
                    target.SetSlot(slot / 1024, holder);
                    // When the list holds one Ordinary node whose second and third slots are
                    // empty, the slot takes that node's first slot directly and the holder is
                    // disposed.
                    if (holder.GetItems().Count == 1)
                    {
                        if (holder.GetItems()[0].GetCategory() == NodeKind13.Ordinary)
                        {
                            StateNode inner = (StateNode)holder.GetItems()[0];
                            if (inner.GetThirdSlot().GetContext() == Kind2.Empty && inner.GetSecondSlot().GetContext() == Kind2.Empty)
                            {
                                target.SetSlot(slot / 1024, inner.GetFirstSlot());
                                holder.Dispose();
                            }
                        }
                        else if (holder.GetItems()[0].GetCategory() == NodeKind13.Accent
                            && ReferenceEquals(target.GetSlot(slot / 1024), ((StateNode)evnd.Children[evnd.Children.Count - 1]).GetFirstSlot())
                            && evnd.Children[evnd.Children.Count - 1].GetCategory() == NodeKind13.Ordinary)
                        {
                            // An Accent item replaces the last child only when the slot just
                            // filled is the same object as that last child's first slot and the
                            // last child is Ordinary. ReferenceEquals is evaluated before the
                            // category test, so the last child is cast to StateNode first.
                            evnd.Children[evnd.Children.Count - 1] = holder.GetItems()[0];
                        }
                    }
                    break;
                }
            default:
                GetScanner().WriteCallStatement(StringDecoder2.DecodeString(1579600550));
                break;
        }
    }

    /// <summary>
    /// Emits a statement whose escaped text depends on the group: SemiSimple, MathShift or
    /// MathLeft, the groups ProcessToken routes here. It then raises the scanner's buffer limit by
    /// one, which is the counter that HandleSpacing later reads and moves.
    /// </summary>
    private void ReadListItem()
    {
        GetScanner().BeginStatement(StringDecoder2.DecodeString(1579600561));
        switch (GetScanner().GetCurrentGroup())
        {
            case GroupCode.SemiSimple:
                GetScanner().GetWriter().WriteEscaped(StringDecoder2.DecodeString(1579595320));
                break;
            case GroupCode.MathShift:
                GetScanner().GetWriter().WriteEscaped(StringDecoder2.DecodeString(1580711834));
                break;
            case GroupCode.MathLeft:
                GetScanner().GetWriter().WriteEscaped(StringDecoder2.DecodeString(1580719903));
                break;
        }
        GetScanner().AddLine(StringDecoder2.DecodeString(1579603284), true).AddLine(StringDecoder2.DecodeString(1579603223), false).AddLine(StringDecoder2.DecodeString(1579603409), false).AddLine(StringDecoder2.DecodeString(1579603347), false).AddLine(StringDecoder2.DecodeString(1579603026), false);
        GetScanner().FinishStatement();
        ScriptDecompiler scanner = GetScanner();
        scanner.SetBufferLimit(scanner.GetBufferLimit() + 1);
    }

    /// <summary>
    /// Resets four scanner parameters. Each is assigned only when it differs from its reset value:
    /// Looseness and Kind17 go to 0, Option41 goes to 1, and the shape becomes the scanner's empty
    /// value with a null second argument.
    /// </summary>
    protected virtual void ResetModeParameters()
    {
        if (GetScanner().GetCounterSlot20() != 0)
            GetScanner().AssignOption(NamedValue3.Looseness, 0, false);
        if (GetScanner().GetLimitSlot18() != 0)
            GetScanner().AssignResult(ResultCode.Kind17, 0, false);
        if (GetScanner().GetCounterSlot45() != 1)
            GetScanner().AssignOption(NamedValue3.Option41, 1, false);
        if (GetScanner().GetShape() != null)
            GetScanner().AssignShape(GetScanner().GetEmptyValue(), null, false);
    }

    /// <summary>
    /// Routes evod by the context code. Codes below 1073741824 are spacing values for AddLiteral.
    /// Codes from 1073741824 up to GetFirstCodeKind are register targets. GetFirstCodeKind itself
    /// binds evod, and higher codes go to CloseFrame. For the last two, nothing happens when evod
    /// is null.
    /// </summary>
    private void AttachValue(int context)
    {
        if (context < 1073741824)
        {
            AddLiteral(context);
        }
        else if (context < GetFirstCodeKind())
        {
            StoreRegisterValue(context);
        }
        else if (evod != null)
        {
            if (context == GetFirstCodeKind())
            {
                if (GetBinder() != null)
                    GetBinder().Bind(evod);
            }
            else
            {
                CloseFrame(context);
            }
        }
    }

    protected virtual void StoreRegisterValue(int context)
    {
        // Register codes cover two ranges of 256. For example, 1073741829 gives index 5 with the
        // flag false, and 1073742085 also gives index 5 but with the flag true.
        int index = context < 1073742080 ? context - 1073741824 : context - 1073741824 - 256;
        GetScanner().StoreBox(index, (StyledElement2)evod, context >= 1073742080);
    }

    /// <summary>
    /// Attaches evod with the given spacing to the current frame. How it is attached depends on the
    /// frame's depth magnitude: 1 appends it as a node, 102 adds it directly, and any other depth
    /// wraps it in a StateNode. A null evod adds nothing.
    /// </summary>
    private void AddLiteral(int spacing)
    {
        if (evod == null)
            return;
        StyledElement2 element = (StyledElement2)evod;
        element.Spacing = spacing;
        // At depth magnitude 1 the pending items follow the appended node and are then cleared.
        // The linker is flushed only when the depth is positive.
        if (Math.Abs(evnd.Depth) == 1)
        {
            AppendNode(evod);
            if (pendingItems != null)
                evnd.Children.AddRange(pendingItems);
            pendingItems = null;
            if (evnd.Depth > 0)
                GetLinker().Flush();
        }
        else if (Math.Abs(evnd.Depth) == 102)
        {
            evnd.SetFlags(1000);
            evnd.Children.Add((ResourceBase2)evod);
        }
        else
        {
            StateNode node = new StateNode();
            node.SetFirstSlot(new DisposableHolder((StyledElement2)evod));
            evnd.Children.Add(node);
        }
    }

    /// <summary>
    /// After a separator, an HSkip command inside a frame whose depth magnitude is not 1, or a
    /// VSkip inside one whose magnitude is 1, turns evod into the body of the RepeatNode2 that
    /// EmitByteConstant is expected to leave as the last child. Any other command produces a
    /// statement, pushes the current token back and disposes evod.
    /// </summary>
    private void CloseFrame(int context)
    {
        ScanUntilSeparator();
        if (currentState.Command == TokenKind3.HSkip && Math.Abs(evnd.Depth) != 1
            || currentState.Command == TokenKind3.VSkip && Math.Abs(evnd.Depth) == 1)
        {
            EmitByteConstant();
            RepeatNode2 repeatNode = (RepeatNode2)evnd.Children[evnd.Children.Count - 1];
            // The repeat count is measured from 100 below GetSecondCodeKind. A context equal to
            // GetSecondCodeKind gives 100, and one above it gives 101.
            repeatNode.repeat = context - (GetSecondCodeKind() - 100);
            repeatNode.body = evod;
        }
        else
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579602947));
            GetScanner().AddLine(StringDecoder2.DecodeString(1579602997), true).AddLine(StringDecoder2.DecodeString(1579603195), false).AddLine(StringDecoder2.DecodeString(1579603106), false);
            GetScanner().PushValueLine(currentState.Token);
            evod.Dispose();
        }
    }

    /// <summary>
    /// Chooses how to obtain a box from currentState.Modifier. Modifier 0 takes the current cell
    /// and clears it with WriteCell(null). Modifier 1 clones the cell, or yields null when the cell
    /// is empty. Modifier 2 goes to HandleEndMarker and 3 to ReadCompound.
    /// </summary>
    private void HandleEscape(int context)
    {
        switch (currentState.Modifier)
        {
            case '\0':
                ScanNext();
                evod = ReadCurrentCell();
                WriteCell(null);
                break;
            case '\u0001':
                {
                    ScanNext();
                    BaseNode cell = ReadCurrentCell();
                    evod = cell == null ? null : (BaseNode)cell.Clone();
                    break;
                }
            case '\u0002':
                HandleEndMarker();
                break;
            case '\u0003':
                ReadCompound();
                break;
            default:
                // Any other modifier opens a new box group and returns without attaching anything.
                // CompleteExpression attaches the finished box later, using the context that
                // BeginToken saves at index 0.
                BeginToken(context);
                return;
        }
        AttachValue(context);
    }

    /// <summary>
    /// Sets evod to null first, so the branches that only emit a statement, and the early returns,
    /// leave nothing to attach. Otherwise the last child is popped into evod when it is a
    /// StyledElement2.
    /// </summary>
    private void HandleEndMarker()
    {
        evod = null;
        if (Math.Abs(evnd.Depth) == 203)
        {
            // A frame with depth magnitude 203 never yields a box here. It emits a statement
            // instead.
            EmitFieldAccess();
            GetScanner().AddLine(StringDecoder2.DecodeString(1579603819), true).FinishStatement();
        }
        else if (evnd.Depth == 1 && evnd.Children.Count == 0)
        {
            EmitFieldAccess();
            GetScanner().AddLine(StringDecoder2.DecodeString(1579603714), true).AddLine(StringDecoder2.DecodeString(1579603933), false).FinishStatement();
        }
        else
        {
            if (evnd.Children.Count == 0)
                return;
            int index = GetTopIndex();
            if (!(evnd.Children[index] is StyledElement2))
                return;
            PopFrame(index);
        }
    }

    /// <summary>
    /// Returns the index of the child that HandleEndMarker inspects. By default this is the last
    /// child, and derived classes can change it through ComputeTopIndex.
    /// </summary>
    protected int GetTopIndex()
    {
        int index = ComputeTopIndex();
        return index;
    }

    protected virtual int ComputeTopIndex()
    {
        int index = evnd.Children.Count - 1;
        return index;
    }

    /// <summary>
    /// Moves the last child into evod with its Spacing set to 0 and removes it from the list. The
    /// scan from the start skips each ContainerObject together with its EntryCount following
    /// entries. If a container's covered range ends exactly at the last child, the method returns
    /// and nothing is taken. The list must have at least one child.
    /// </summary>
    protected virtual void PopFrame(int index)
    {
        int position = 0;
        do
        {
            int current = position;
            ContainerObject container = evnd.Children[position] as ContainerObject;
            if (container == null)
            {
                position = current + 1;
            }
            else
            {
                current += container.EntryCount;
                // Example: for children [A, C with EntryCount 1, B], C covers index 2, the last
                // one, so B stays. For [C with EntryCount 1, B, D], the scan ends at index 2 and D
                // is taken.
                if (current == evnd.Children.Count - 1)
                    return;
                position = current + 1;
            }
        } while (position < evnd.Children.Count - 1);
        evod = (StyledElement2)evnd.Children[evnd.Children.Count - 1];
        ((StyledElement2)evod).Spacing = 0;
        evnd.Children.RemoveAt(evnd.Children.Count - 1);
    }

    /// <summary>
    /// Records the depth before the keyword and body are read. After ReadBody, the linker extracts
    /// the range between that value and the new depth as evod. A missing keyword only adds a
    /// statement, and reading still goes on.
    /// </summary>
    private void ReadCompound()
    {
        ScanNext();
        int value = GetDepth();
        if (!MatchKeyword(StringDecoder2.DecodeString(1580630917)))
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579603953));
            GetScanner().AddLine(StringDecoder2.DecodeString(1579603861), true).AddLine(StringDecoder2.DecodeString(1579603522), false);
            GetScanner().FinishStatement();
        }
        ReadBody();
        evod = GetLinker().ExtractRange(value, GetDepth());
    }

    /// <summary>
    /// Opens a box group for HandleEscape. The modifier minus 4 chooses the kind: 102 gives a
    /// horizontal frame, and anything else is forced to 1, a vertical frame. The frame depth is set
    /// to minus the kind, -102 or -1, which CompleteExpression checks later.
    /// </summary>
    private void BeginToken(int context)
    {
        int kind = currentState.Modifier - 4;
        // The context is stored at saved index 0 so that CompleteExpression can pass it to
        // AttachValue when the group closes.
        GetScanner().SetSavedValue(0, context);
        if (kind == 102)
        {
            // AdjustedHBox is chosen only when the context is a spacing value, below 1073741824,
            // and the enclosing frame's depth magnitude is 1. ProcessToken then prepares
            // pendingItems for this case.
            BeginGroup(context < 1073741824 && Math.Abs(evnd.Depth) == 1 ? GroupCode.AdjustedHBox : GroupCode.HBox, true);
        }
        else
        {
            BeginGroup(kind == 1 ? GroupCode.VBox : GroupCode.VTop, true);
            if (kind != 1)
                kind = 1;
            ResetModeParameters();
        }
        PushFrame();
        evnd.Depth = -kind;
        if (kind == 1)
        {
            evnd.SetValue(-65536000);
            if (GetScanner().GetListSlot06() != null)
                GetScanner().QueueItems(GetScanner().GetListSlot06(), ActionCode.EveryVerticalBox);
        }
        else
        {
            evnd.SetFlags(1000);
            if (GetScanner().GetListSlot05() != null)
                GetScanner().QueueItems(GetScanner().GetListSlot05(), ActionCode.EveryHorizontalBox);
        }
    }

    /// <summary>
    /// After a separator, MakeBox goes through HandleEscape. HRule and VRule are read as a box only
    /// when the context is at least GetSecondCodeKind. Any other command produces a statement and
    /// pushes the current token back.
    /// </summary>
    private void HandleNonSpace(int context)
    {
        ScanUntilSeparator();
        if (currentState.Command == TokenKind3.MakeBox)
        {
            HandleEscape(context);
        }
        else if (context >= GetSecondCodeKind() && (currentState.Command == TokenKind3.HRule || currentState.Command == TokenKind3.VRule))
        {
            evod = ReadBox(true);
            AttachValue(context);
        }
        else
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579603576));
            GetScanner().AddLine(StringDecoder2.DecodeString(1579603478), true).AddLine(StringDecoder2.DecodeString(1579603670), false).AddLine(StringDecoder2.DecodeString(1579603600), false);
            GetScanner().PushValueLine(currentState.Token);
        }
    }

    /// <summary>
    /// Finishes a box group from the current frame's children. The height is read before EndScope,
    /// and three saved values are consumed: index 2 and index 1 feed the builders, and index 0 is
    /// the context stored by BeginToken, which is used for AttachValue after the frame is popped.
    /// </summary>
    private void CompleteExpression(byte mode)
    {
        int height = GetScanner().GetLimitSlot08();
        GetScanner().EndScope();
        ScriptDecompiler scanner = GetScanner();
        scanner.SetSavePointer(scanner.GetSavePointer() - 3);
        if (evnd.Depth == -102)
        {
            // A frame at depth -102, opened by BeginToken or HandleOpen, is built with
            // BuildFiltered. Every other frame uses BuildSized with the height read earlier.
            evod = GetScanner2().BuildFiltered(evnd.Children, GetScanner().GetSavedValue(2), GetScanner().GetSavedValue(1) == 1 ? FilterMode.Additional : FilterMode.Exact);
        }
        else
        {
            StyledElement2 box = GetScanner2().BuildSized(evnd.Children, GetScanner().GetSavedValue(2), GetScanner().GetSavedValue(1) == 1, height);
            evod = box;
            if (mode == 4)
            {
                // The top is the Start of the first child when that child's category is Rule or
                // lower, and 0 otherwise. The end Start + Length is preserved. For example, Start
                // 10, Length 30 and top 4 give Length 36 and Start 4.
                int top = 0;
                if (box.GetChildren().Count > 0 && box.GetChildren()[0].GetCategory() <= NodeKind13.Rule)
                    top = ((StyledElement2)box.GetChildren()[0]).Start;
                evod.Length -= top - evod.Start;
                evod.Start = top;
            }
        }
        PopFrame();
        AttachValue(GetScanner().GetSavedValue(0));
    }

    /// <summary>
    /// Clamps to the range 1..63: 0 and negative values become 1, 100 becomes 63, and 20 stays 20.
    /// </summary>
    private static byte ClampToByte(int value)
    {
        return (byte)(value <= 0 ? 1 : value >= 63 ? 63 : value);
    }

    /// <summary>
    /// Opens a frame at depth 102. It first resets the outer frame's Start, and adds a RepeatNode2
    /// there when that frame is at depth 1 or already has children.
    /// </summary>
    private void BeginSegment(bool indented)
    {
        evnd.Start = 0;
        if (evnd.Depth == 1 || evnd.Children.Count > 0)
            evnd.Children.Add(RepeatNode2.CreateWithoutCapture(GetScanner().GetRequestSlot03(), TokenType.Option2));
        PushFrame();
        evnd.Depth = 102;
        evnd.SetFlags(1000);
        InitSegment();
        evnd.SetExtent(GetTokenizer().GetPosition());
        // Packs two clamped counters and the tokenizer position. Both counters are at most 63, so
        // a*64 + b is at most 4095. For example, counters 2 and 3 at position 5 give (128 + 3) *
        // 65536 + 5 = 8585221.
        evnd.Start = (ClampToByte(GetScanner().GetCounterSlot55()) * 64 + ClampToByte(GetScanner().GetCounterSlot56())) * 65536 + GetTokenizer().GetPosition();
        if (indented)
        {
            // An indented segment clears the new frame's children and starts it with a
            // KeywordOperator sized by the scanner's limit slot.
            evnd.Children.Clear();
            evnd.Children.Add(new KeywordOperator(GetScanner().GetLimitSlot01()));
        }
        if (GetScanner().GetListSlot02() != null)
            GetScanner().QueueItems(GetScanner().GetListSlot02(), ActionCode.EveryParagraph);
        // The linker is flushed only when the new frame is the sole entry on frameStack.
        if (frameStack.Count == 1)
            GetLinker().Flush();
    }

    /// <summary>
    /// Adds a KeywordOperator sized by the scanner's limit slot, unless the modifier is 0. At depth
    /// magnitude 203 the item is wrapped in a StateNode. Otherwise it is added directly, and at
    /// depth magnitude 102 the frame flags are set first.
    /// </summary>
    private void AddCharLiteral()
    {
        if (currentState.Modifier == '\0')
            return;
        KeywordOperator item = new KeywordOperator(GetScanner().GetLimitSlot01());
        if (Math.Abs(evnd.Depth) == 102)
            evnd.SetFlags(1000);
        if (Math.Abs(evnd.Depth) == 203)
        {
            StateNode node = new StateNode();
            node.SetFirstSlot(new DisposableHolder((StyledElement2)item));
            evnd.Children.Add(node);
        }
        else
            evnd.Children.Add(item);
    }

    /// <summary>
    /// Handles the delimiter according to the frame depth. At depth zero or above, the current
    /// token is pushed, then the part token, and the frame kind is set to Inserted. Inside a
    /// negative-depth frame, an HRule command produces a statement, and any other command goes
    /// through WriteHeader.
    /// </summary>
    private void HandleDelimiter()
    {
        if (evnd.Depth >= 0)
        {
            GetScanner().PushValue(currentState.Token);
            currentState.Token = GetScanner().GetPartToken();
            GetScanner().PushValue(currentState.Token);
            GetScanner().SetFrameKind(ActionCode.Inserted);
        }
        else if (currentState.Command != TokenKind3.HRule)
        {
            WriteHeader();
        }
        else
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579637158)).WriteEscaped(StringDecoder2.DecodeString(1579595502)).Write(StringDecoder2.DecodeString(1579602260));
            GetScanner().AddLine(StringDecoder2.DecodeString(1579602294), true).AddLine(StringDecoder2.DecodeString(1579602235), false);
            GetScanner().FinishStatement();
        }
    }

    /// <summary>
    /// Acts only on a frame whose depth is exactly 102, the frame BeginSegment pushes, and not on
    /// the -102 box frames. An empty frame is popped and a non-empty one is closed with
    /// CloseParagraph. The mode parameters and the retry count are reset afterwards.
    /// </summary>
    internal void FlushExpression()
    {
        if (evnd.Depth != 102)
            return;
        if (evnd.Children.Count == 0)
            PopFrame();
        else
            CloseParagraph(false);
        OnFinish();
        ResetModeParameters();
        GetScanner().SetRetryCount(0);
    }

    /// <summary>
    /// Reads the value that the Insert branch of ProcessToken consumes. VAdjust sets the depth to
    /// 255, while a scanned 255 is reported and replaced by 0, so only VAdjust reaches the
    /// ContainerOperator path.
    /// </summary>
    private void ReadTerminator()
    {
        if (currentState.Command == TokenKind3.VAdjust)
        {
            SetDepth(255);
        }
        else
        {
            ScanNext();
            if (GetDepth() == 255)
            {
                GetScanner().BeginStatement(StringDecoder2.DecodeString(1579602424)).WriteEscaped(StringDecoder2.DecodeString(1579633457)).WriteNumber(255);
                GetScanner().AddLine(StringDecoder2.DecodeString(1579602315), true);
                GetScanner().FinishStatement();
                SetDepth(0);
            }
        }
        // The value is written at saved index 0 before the pointer is advanced. The Insert branch
        // moves the pointer back by one to read it.
        GetScanner().SetSavedValue(0, GetDepth());
        ScriptDecompiler scanner = GetScanner();
        scanner.SetSavePointer(scanner.GetSavePointer() + 1);
        GetScanner().BeginUndoFrame(GroupCode.Insert);
        OpenBrace();
        ResetModeParameters();
        PushFrame();
        // The inner frame starts at depth -1 with the same value BeginToken gives vertical frames.
        evnd.Depth = -1;
        evnd.SetValue(-65536000);
    }

    /// <summary>
    /// Calls ScanArguments and then adds a SerializedIndexList built from evng to the current
    /// frame.
    /// </summary>
    protected virtual void EmitArguments()
    {
        ScanArguments(false, true);
        SerializedIndexList list = new SerializedIndexList();
        list.SetIndexes(evng);
        evnd.Children.Add(list);
    }

    /// <summary>
    /// Adds a ChildSelector2 for the scanned number. The linker is flushed only at depth exactly 1.
    /// </summary>
    private void AddNumber()
    {
        ScanNumber();
        evnd.Children.Add(new ChildSelector2(GetDepth()));
        if (evnd.Depth == 1)
            GetLinker().Flush();
    }

    /// <summary>
    /// At depth 1 with no children, a statement is emitted unless the modifier is a newline and the
    /// linker placement is TextPlacement.Unset. Modifier 11, other modifiers and a newline each add
    /// a different second line.
    /// </summary>
    private void HandleClose()
    {
        if (evnd.Depth == 1 && evnd.Children.Count == 0)
        {
            if (currentState.Modifier != '\n' || !ReferenceEquals(GetLinker().GetPlacement(), TextPlacement.Unset))
            {
                EmitFieldAccess();
                GetScanner().AddLine(StringDecoder2.DecodeString(1579603714), true);
                if (currentState.Modifier == 11)
                    GetScanner().AddLine(StringDecoder2.DecodeString(1579602359), false);
                else if (currentState.Modifier != '\n')
                    GetScanner().AddLine(StringDecoder2.DecodeString(1579602029), false);
                else
                    GetScanner().AddLine(StringDecoder2.DecodeString(1579601944), false);
                GetScanner().FinishStatement();
            }
            return;
        }
        // Otherwise the last child is removed only when its category, read as an int, equals the
        // modifier. The scan that follows keeps a child covered by a ContainerObject in place, in
        // the same way as PopFrame.
        if (evnd.Children.Count == 0 || (int)evnd.Children[evnd.Children.Count - 1].GetCategory() != currentState.Modifier)
            return;
        int position = 0;
        do
        {
            int current = position;
            ContainerObject container = evnd.Children[position] as ContainerObject;
            if (container == null)
            {
                position = current + 1;
            }
            else
            {
                current += container.EntryCount;
                if (current == evnd.Children.Count - 1)
                    return;
                position = current + 1;
            }
        } while (position < evnd.Children.Count - 1);
        evnd.Children[evnd.Children.Count - 1].Dispose();
        evnd.Children.RemoveAt(evnd.Children.Count - 1);
    }

    /// <summary>
    /// Returns false for null. It also returns false, after emitting a statement, when the frame
    /// has depth magnitude 203, when depth magnitude 1 is given anything but a TagWriterElement, or
    /// when depth magnitude 102 is given anything but a KeywordOperator. Frames at any other depth
    /// accept every element.
    /// </summary>
    protected bool CanAccept(StyledElement2 element)
    {
        if (element == null)
            return false;
        bool rejected = Math.Abs(evnd.Depth) == 203
            || Math.Abs(evnd.Depth) == 1 && !(element is TagWriterElement)
            || Math.Abs(evnd.Depth) == 102 && !(element is KeywordOperator);
        if (rejected)
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579601969));
            GetScanner().AddLine(StringDecoder2.DecodeString(1579602155), true).AddLine(StringDecoder2.DecodeString(1579602077), false).AddLine(StringDecoder2.DecodeString(1579602780), false);
            GetScanner().FinishStatement();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Takes the character node from the last child, either directly or from the Head of an
    /// AlternationGroup. It looks up that character's glyph level in its font and appends a
    /// LeadingSpacing of the font's offset for that level. Any other last child, or an empty list,
    /// adds nothing.
    /// </summary>
    private void ResolveReference()
    {
        if (evnd.Children.Count == 0)
            return;
        CharCodeNode charNode;
        ResourceBase2 last = evnd.Children[evnd.Children.Count - 1];
        if (last is CharCodeNode)
            charNode = (CharCodeNode)last;
        else if (last is AlternationGroup)
            charNode = ((AlternationGroup)last).Head;
        else
            return;
        BitmapFontReader font = GetScanner().GetFormatter().GetCursor(charNode.FontIndex).GetSource();
        byte level = font.FindGlyph(charNode.CharCode).GetLevel();
        evnd.Children.Add(new LeadingSpacing(font.GetOffset(level), SpacingStyle.Explicit));
    }

    private void HandleOpen()
    {
        // A ContainerObject is always added first. With modifier 1 it receives a character node
        // only when the cursor's start index lies between 0 and 255.
        ContainerObject group = new ContainerObject();
        evnd.Children.Add(group);
        if (currentState.Modifier == 1)
        {
            int code = GetScanner().GetFormatter().GetCursor(GetScanner().GetStringLength()).GetStartIndex();
            if (code >= 0 && code < 256)
                group.Entries.Add(GetScanner().GetFormatter().CreateCharNode(GetScanner().GetStringLength(), (char)code));
        }
        else
        {
            ScriptDecompiler scanner = GetScanner();
            // Otherwise a Disc group is opened. The pointer is advanced before the write, so index
            // -1 is used, which the Disc branch of ProcessToken later closes through CompileBlock.
            scanner.SetSavePointer(scanner.GetSavePointer() + 1);
            GetScanner().SetSavedValue(-1, 0);
            GetScanner().BeginUndoFrame(GroupCode.Disc);
            OpenBrace();
            PushFrame();
            evnd.Depth = -102;
            evnd.SetFlags(1000);
        }
    }

    /// <summary>
    /// Places a scanned accent character over the character that follows it. If no character
    /// follows, the accent is added alone and the pushed-back token is read again later. A null
    /// accent node adds nothing.
    /// </summary>
    private void ReplaceGlyphSequence()
    {
        ScanCharCode();
        int fontIndex = GetScanner().GetStringLength();
        SourceCursor cursor = GetScanner().GetFormatter().GetCursor(fontIndex);
        ResourceBase2 accent = GetScanner().GetFormatter().CreateCharNode(fontIndex, (char)GetDepth());
        if (accent == null)
            return;
        int baseHeight = cursor.GetSource().GetLevel5();
        float slant = cursor.GetSource().GetLevel1() / 65536f;
        byte flags = cursor.GetSource().FindGlyph(((CharCodeNode)accent).CharCode).GetFlags();
        int accentWidth = cursor.GetSource().GetWidth(flags);
        ReadNextToken();
        CharCodeNode next = null;
        // The font index is read again after ReadNextToken, so the following character is built in
        // the font current at that point.
        fontIndex = GetScanner().GetStringLength();
        cursor = GetScanner().GetFormatter().GetCursor(fontIndex);
        if (currentState.Command == TokenKind3.Letter || currentState.Command == TokenKind3.OtherChar || currentState.Command == TokenKind3.CharGiven)
        {
            next = GetScanner().GetFormatter().CreateCharNode(fontIndex, currentState.Modifier);
        }
        else if (currentState.Command == TokenKind3.CharNum)
        {
            ScanCharCode();
            next = GetScanner().GetFormatter().CreateCharNode(fontIndex, (char)GetDepth());
        }
        else
        {
            GetScanner().PushValue(currentState.Token);
        }
        if (next != null)
        {
            float nextSlant = cursor.GetSource().GetLevel1() / 65536f;
            PackedFlags3 info = cursor.GetSource().FindGlyph(next.CharCode);
            flags = info.GetFlags();
            int nextWidth = cursor.GetSource().GetWidth(flags);
            flags = info.GetMajor();
            int height = cursor.GetSource().GetHeight(flags);
            // When the following character's height differs from the accent font's base height,
            // the accent is wrapped in a filtered box whose Spacing is the difference, baseHeight
            // - height.
            if (height != baseHeight)
            {
                List<ResourceBase2> items = new List<ResourceBase2>();
                items.Add(accent);
                accent = GetScanner2().BuildFiltered(items, 0, FilterMode.Additional);
                ((KeywordOperator)accent).Spacing = baseHeight - height;
            }
            // The shift centres the accent over the character and corrects for both fonts' slant,
            // each stored in units of 1/65536. For example, with no slant, widths 10 and 6 give a
            // delta of 2 and a trailing spacing of -8. The two spacings and accentWidth sum to
            // zero.
            int delta = (int)Math.Round((nextWidth - accentWidth) / 2f + height * nextSlant - baseHeight * slant);
            evnd.Children.Add(new LeadingSpacing(delta, SpacingStyle.Accent));
            evnd.Children.Add(accent);
            evnd.Children.Add(new LeadingSpacing(-accentWidth - delta, SpacingStyle.Accent));
            accent = next;
        }
        evnd.Children.Add(accent);
        evnd.SetFlags(1000);
    }

    /// <summary>
    /// The buffer limit is a counter that ReadListItem raises. When its magnitude exceeds 2, a
    /// statement is emitted with a variant for token 1062. Otherwise the token is pushed and
    /// replaced.
    /// </summary>
    private void HandleSpacing()
    {
        if (Math.Abs(GetScanner().GetBufferLimit()) > 2)
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579602701)).WriteState(currentState);
            if (currentState.Token == 1062)
                GetScanner().AddLine(StringDecoder2.DecodeString(1579602716), true).AddLine(StringDecoder2.DecodeString(1579602882), false).AddLine(StringDecoder2.DecodeString(1579602821), false).AddLine(StringDecoder2.DecodeString(1579602510), false).AddLine(StringDecoder2.DecodeString(1579602547), false).AddLine(StringDecoder2.DecodeString(1579602484), false);
            else
                GetScanner().AddLine(StringDecoder2.DecodeString(1579602716), true).AddLine(StringDecoder2.DecodeString(1579602676), false).AddLine(StringDecoder2.DecodeString(1579602510), false).AddLine(StringDecoder2.DecodeString(1579602547), false).AddLine(StringDecoder2.DecodeString(1579602484), false);
            GetScanner().FinishStatement();
        }
        else
        {
            GetScanner().PushValue(currentState.Token);
            ScriptDecompiler scanner = GetScanner();
            // A negative limit moves up toward zero and the token becomes 379. Otherwise the limit
            // drops by one and the token becomes 637. For example, 0 becomes -1 with 637, and -1
            // becomes 0 with 379.
            if (scanner.GetBufferLimit() < 0)
            {
                scanner.BeginStatement(StringDecoder2.DecodeString(1579613987));
                scanner.SetBufferLimit(scanner.GetBufferLimit() + 1);
                currentState.Token = 379;
            }
            else
            {
                scanner.BeginStatement(StringDecoder2.DecodeString(1579602612));
                scanner.SetBufferLimit(scanner.GetBufferLimit() - 1);
                currentState.Token = 637;
            }
            GetScanner().AddLine(StringDecoder2.DecodeString(1579605343), true).AddLine(StringDecoder2.DecodeString(1579605259), false).AddLine(StringDecoder2.DecodeString(1579605300), false);
            GetScanner().PushValueSpecial(currentState.Token);
        }
    }

    private void ReportErrorFirst()
    {
        GetScanner().BeginStatement(StringDecoder2.DecodeString(1579602701)).WriteEscaped(StringDecoder2.DecodeString(1579594059));
        GetScanner().AddLine(StringDecoder2.DecodeString(1579605478), true).AddLine(StringDecoder2.DecodeString(1579605421), false);
        GetScanner().FinishStatement();
    }

    private void ReportErrorSecond()
    {
        GetScanner().BeginStatement(StringDecoder2.DecodeString(1579602701)).WriteEscaped(StringDecoder2.DecodeString(1579593993));
        GetScanner().AddLine(StringDecoder2.DecodeString(1579605077), true).AddLine(StringDecoder2.DecodeString(1579605421), false);
        GetScanner().FinishStatement();
    }

    /// <summary>
    /// Flushes the pending statement, writes the header for any group other than Align, finishes an
    /// open depth-102 frame, and flushes output only when some is pending.
    /// </summary>
    private void FinishStatement()
    {
        GetScanner().FlushStatement();
        if (GetScanner().GetCurrentGroup() != GroupCode.Align)
            WriteHeader();
        FlushExpression();
        if (HasPendingOutput())
            FlushOutput();
    }

    private void ReportErrorThird()
    {
        GetScanner().BeginStatement(StringDecoder2.DecodeString(1579637272)).WriteEscaped(StringDecoder2.DecodeString(1579595179));
        GetScanner().AddLine(StringDecoder2.DecodeString(1579605018), true);
        GetScanner().FinishStatement();
    }
}
