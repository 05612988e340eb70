/*
 * Lays out styled elements for a renderer that keeps its direction state in the ExpressionParser4
 * context. That state is a stack of mode codes, a pending state whose value 1 turns several cursor
 * moves into subtractions, and an ExtraCount that packs two tallies. Marker nodes push and pop
 * modes as children are walked. HandleMarker and OnGlyphDrawn rebuild an element's child list
 * through LayoutRun, which collects nodes in reverse order behind a WrapItem or gap. UpdateIndex
 * later replays those WrapItems, OnTextRunEnd unwinds the stack, and OnElementEnd reports what is
 * left over.
 */
using System;

internal class ListLayoutProcessor : PageRenderer8
{
    protected override void OnElementEnd()
    {
        // When the output's dngf check fails, nothing is reported or reset, so ExtraCount keeps
        // its value.
        if (!GetOutput().dngf())
        {
            return;
        }

        ExpressionParser4 parser = (ExpressionParser4)GetContext();
        // ExtraCount packs two tallies. Closing a level at the end of a run or text run adds
        // 10000, and each unmatched closing marker adds 1. For 20003 the message carries 2 and 3.
        if (parser.GetExtraCount() > 0)
        {
            GetOutput().dncr().aoda().aodg(StringTable5.Lookup(-843644642))
                .aodk(parser.GetExtraCount() / 10000).aode(StringTable5.Lookup(-843644609))
                .aodk(parser.GetExtraCount() % 10000).aode(StringTable5.Lookup(-843644466));
            // Reset after writing so the same tallies are not reported again.
            parser.SetExtraCount(0);
            GetOutput().dncr().aodd(')').aoda();
        }

        // A non-empty mode stack or a non-zero pending state at element end is reported through a
        // second output call.
        if (parser.GetModeStack().Count > 0 || parser.GetPendingState() != 0)
        {
            GetOutput().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843644463));
        }
    }

    protected override void OnGlyphDrawn(StyledElement a, int b, float c)
    {
        ExpressionParser4 parser = (ExpressionParser4)GetContext();
        parser.PushModeIfNeeded(false);
        // For a RightToLeft element met in pending state 1, the state is cleared and the cursor
        // steps back by the element's width with no reordering. Otherwise the element is
        // downgraded to Normal.
        if (a.agca() == BlockNode3.ParagraphKind.RightToLeft)
        {
            if (parser.GetPendingState() == 1)
            {
                parser.SetPendingState(0);
                SetCursorX(GetCursorX() - a.agbt);
                return;
            }

            a.agcb(BlockNode3.ParagraphKind.Normal);
        }

        // Only elements met in pending state 1 are reordered, and the Reordered kind set at the
        // end keeps an element from being reordered twice.
        if (parser.GetPendingState() != 1 || a.agca() == BlockNode3.ParagraphKind.Reordered)
        {
            return;
        }
        int num = GetCursorX();
        System.Collections.Generic.List<Node2> list = new System.Collections.Generic.List<Node2>();
        // The leading gap goes first, before the reversed run, and is sized after layout. The run
        // is measured from cursor 0, so the final cursor is its total advance; children of 30 and
        // 20 leave 50, giving the gap -50. The original cursor is then restored.
        Gap gap = new Gap(0);
        list.Insert(0, gap);
        SetCursorX(0);
        list.AddRange(LayoutRun(a, 0, null, b, c, out var _));
        a.agbz(list);
        gap.fank = -GetCursorX();
        SetCursorX(num);
        a.agcb(BlockNode3.ParagraphKind.Reordered);
    }

    /// <summary>
    /// Walks a's children from index b, advancing the cursor by each node's width and inserting
    /// each kept node at the front, so the result is reversed with c, if given, last. b2 counts
    /// openings kept as markers and b3 counts openings turned into gaps. The walk stops at the
    /// closing marker that ends the run, or at the end of the children, and f receives the absolute
    /// index where it stopped.
    /// </summary>
    private System.Collections.Generic.List<Node2> LayoutRun(StyledElement a, int b, WrapItem c, int d, float e, out int f)
    {
        ExpressionParser4 parser = (ExpressionParser4)GetContext();
        byte b2 = 0;
        byte b3 = 0;
        // GetRange copies, so replacing a's child list later does not disturb this walk.
        System.Collections.Generic.List<Node2> list = a.agby().GetRange(b, a.agby().Count - b);
        int num = 0;
        Node2 node = ((num != list.Count) ? list[num] : null);
        System.Collections.Generic.List<Node2> list2 = ((c != null)
            ? new System.Collections.Generic.List<Node2> { c }
            : new System.Collections.Generic.List<Node2>());
        CellRef cellRef = a.bloy;
        LayoutNode layoutNode = a.blox;
        bool flag;
        while (true)
        {
            flag = false;
            while (node != null)
            {
                if (node is CharCell)
                {
                    // Consecutive CharCells are consumed here, each advancing by the width that
                    // the output's field and character tables give for its Index and Symbol.
                    while (node is CharCell cell)
                    {
                        FieldInfo2 fieldInfo = GetOutput().dnkl().dfot(cell.Index);
                        CharInfo2 charInfo = fieldInfo.bhbm().cdwf(cell.Symbol);
                        int engineDictionary = fieldInfo.bhbm().cdwg(charInfo.bynz());
                        SetCursorX(GetCursorX() + engineDictionary);
                        list2.Insert(0, node);
                        num++;
                        node = ((num != list.Count) ? list[num] : null);
                    }

                    // A run that ends in CharCells leaves nothing for the switch.
                    if (node == null)
                    {
                        break;
                    }
                }

                int num2 = 0;
                switch (node.fach())
                {
                    case NodeKind4.Text:
                    case NodeKind4.Block:
                    case NodeKind4.Inline:
                        num2 = ((BlockNode3)node).agbt;
                        break;
                    case NodeKind4.Gap:
                        num2 = ((Gap)node).fank;
                        break;
                    case NodeKind4.Nested:
                    {
                        NestedLevel nestedLevel = (NestedLevel)node;
                        ComputeTabAdvance(a, nestedLevel, layoutNode, cellRef, ref num2, ref e, ref d);
                        node = ResolveLayout(nestedLevel, layoutNode, cellRef, num2);
                        break;
                    }
                    // The Array node is replaced by its flun node, and continue goes back to the
                    // loop test without moving num, so the replacement is handled in the same
                    // slot.
                    case NodeKind4.Array:
                        node = ((ArrayNode2)node).flun;
                        continue;
                    case NodeKind4.Marker:
                    {
                        MarkerItem marker = (MarkerItem)node;
                        num2 = marker.fogx;
                        // An opening marker's mode is pushed. It stays a marker, with fogy raised
                        // by one, when earlier kept openings are still open or its fohb differs
                        // from the pending state; otherwise it becomes a gap of the same width.
                        if (!marker.fogz())
                        {
                            parser.PushModeCode(marker.fogy);
                            if (b2 > 0 || marker.fohb() != parser.GetPendingState())
                            {
                                b2++;
                                marker.fogy = marker.fogy + 1;
                            }
                            else
                            {
                                node = new Gap(marker.fogx);
                                b3++;
                            }
                        }
                        else if (parser.PeekMode() != marker.foha())
                        {
                            // A closing marker that does not match the top mode becomes a gap and
                            // adds 1 to ExtraCount.
                            node = new Gap(marker.fogx);
                            ExpressionParser4 parser2 = parser;
                            parser2.SetExtraCount(parser2.GetExtraCount() + 1);
                        }
                        else
                        {
                            // A matching closing marker pops its mode. It closes the latest kept
                            // opening first, then a gap-converted one.
                            parser.PopMode();
                            if (b2 > 0)
                            {
                                b2--;
                                marker.fogy = marker.fogy - 1;
                            }
                            else if (b3 > 0)
                            {
                                node = new Gap(marker.fogx);
                                b3--;
                            }
                            else
                            {
                                // With both counters at zero, this marker ends the run: c records
                                // its width and the offset -cursor - width. flag stops the walk
                                // without consuming the marker, so f points at it.
                                c.evik(num2);
                                c.ctgy(-GetCursorX() - num2);
                                flag = true;
                            }
                        }

                        break;
                    }
                    case NodeKind4.Wrap:
                        // A Wrap node triggers an output call with a looked-up string and is kept
                        // with zero width.
                        GetOutput().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843644441));
                        break;
                }

                if (!flag)
                {
                    SetCursorX(GetCursorX() + num2);
                    list2.Insert(0, node);
                    // A zero-width gap is removed right after insertion, so it never reaches the
                    // result.
                    if (node.fach() == NodeKind4.Gap && (num2 == 0 || list2.Count == 0))
                    {
                        list2.RemoveAt(0);
                    }

                    num++;
                    node = ((num != list.Count) ? list[num] : null);
                }

                if (flag || node == null)
                {
                    break;
                }
            }

            // If the children ran out while c was given or openings are still counted, a marker
            // built from the current top mode is fed through the loop again and ExtraCount gains
            // 10000. This repeats until the walk ends cleanly.
            if (flag || (c == null && b3 == 0 && b2 == 0))
            {
                break;
            }

            node = new MarkerItem(0, parser.PeekMode());
            parser.SetExtraCount(parser.GetExtraCount() + 10000);
        }

        // num counts within the copied range, so adding b gives the index in a's full child list.
        f = num + b;
        return list2;
    }

    protected override void RenderNestedBlock(StyledElement a, StyledElement b, int c, ref int d, ref int e, ref int f)
    {
        // An element without children only advances the cursor by its width.
        if (b.agby() == null || b.agby().Count == 0)
        {
            SetCursorX(GetCursorX() + b.agbt);
            return;
        }

        // Drawer state is saved into the ref parameters, so the caller sees it too, and it is
        // restored after the children render.
        d = GetDrawer().bzaa();
        e = GetDrawer().bzac();
        SetCursorY(c + b.blov);
        SetCurrentNode(b);
        f = GetCursorX() + b.agbt;
        // In pending state 1, the children start from the element's far edge f.
        if (((ExpressionParser4)GetContext()).GetPendingState() == 1)
        {
            SetCursorX(f);
        }

        OnBlockEnter();
        if (b.fach() == NodeKind4.Block)
        {
            RenderSequenceLinear();
        }
        else
        {
            RenderSequence();
        }

        // Current node and block are set back before OnBlockExit, and the cursor always ends at f
        // and the original Y.
        SetCurrentNode(b);
        SetCurrentBlock(a);
        OnBlockExit();
        GetDrawer().bzab(d);
        GetDrawer().bzad(e);
        SetCursorX(f);
        SetCursorY(c);
    }

    protected override Node2 ResolveLayout(NestedLevel a, LayoutNode b, CellRef c, int d)
    {
        // Only a level whose target's start or end ftxw equals c, on the side named by b, is
        // replaced. Levels below 100 become a Gap of width d, and others a NestedLevel over a
        // Spacing2 built from d. Any other level comes back unchanged.
        if (b == LayoutNode.Start && a.Target.eddm.ftxw == c || b == LayoutNode.End && a.Target.eddn.ftxw == c)
        {
            return (a.Level < 100)
                ? new Gap(d)
                : new NestedLevel(new Spacing2(d, 0, CellRef.Auto, 0, CellRef.Auto));
        }

        return a;
    }

    protected override void OnBeforeRepeat()
    {
        // In pending state 1 the cursor steps back 10 units before a repeat; otherwise it stays.
        if (((ExpressionParser4)GetContext()).GetPendingState() == 1)
        {
            SetCursorX(GetCursorX() - 10);
        }
    }

    protected override void RewindCursor(int a)
    {
        // State 1 rewinds to exactly a; any other state rewinds to a - 10.
        SetCursorX((((ExpressionParser4)GetContext()).GetPendingState() == 1) ? a : (a - 10));
    }

    protected override void OnRepeatIteration(int a)
    {
        if (((ExpressionParser4)GetContext()).GetPendingState() == 1)
        {
            SetCursorX(GetCursorX() + a);
        }
    }

    protected override bool __n6eedaf35077b18b9be52c3c7(ref Node2 a, int b, StyledElement c, int d, float e, int f, ref int g)
    {
        // A false result means HandleMarker rebuilt the child list and already restored the
        // cursor. On true, a holds a Gap whose width is added here.
        if (!HandleMarker(ref a, b, c, d, e, f, ref g))
        {
            return false;
        }

        SetCursorX(GetCursorX() + ((Gap)a).fank);
        return true;
    }

    /// <summary>
    /// Turns the marker at index b of c into a gap when no reordering is needed, and returns true.
    /// Otherwise it puts a WrapItem in the marker's place, lays out the following nodes in reverse
    /// through LayoutRun up to the closing marker, and splices them into c's children. It then
    /// returns false with a set to that WrapItem.
    /// </summary>
    private bool HandleMarker(ref Node2 a, int b, StyledElement c, int d, float e, int f, ref int g)
    {
        ExpressionParser4 parser = (ExpressionParser4)GetContext();
        MarkerItem marker = (MarkerItem)a;
        if (marker.fogz())
        {
            // A closing marker pops only if it matches the top mode, and an unmatched one above
            // LastEmbedding adds 1 to ExtraCount. Either way it is drawn as a gap.
            if (parser.PeekMode() == marker.foha())
            {
                parser.PopMode();
            }
            else if (marker.fogy > ListLevelKind.LastEmbedding)
            {
                ExpressionParser4 parser2 = parser;
                parser2.SetExtraCount(parser.GetExtraCount() + 1);
            }

            a = new Gap(marker.fogx);
            return true;
        }

        System.Collections.Generic.List<Node2> list = null;
        parser.PushModeCode(marker.fogy);
        // The opening is pushed even when it becomes a gap, so its closing marker can pop it
        // later.
        if (marker.fohb() == parser.GetPendingState())
        {
            a = new Gap(marker.fogx);
            return true;
        }

        int num = GetCursorX();
        g = marker.fogx;
        // Pending state is recomputed before the outer WrapItem is built, so the inner WrapItem
        // passed to LayoutRun gets a value computed after that update.
        parser.SetPendingState(parser.ComputeStateDelta());
        WrapItem wrapItem = new WrapItem(parser.GetPendingState(), g);
        // The new list holds the nodes before b, the WrapItem in place of the marker, the reversed
        // run, and the nodes after the one that closed the run, which is itself left out.
        list = new System.Collections.Generic.List<Node2>(c.agby().GetRange(0, b));
        list.Add(wrapItem);
        // The run is measured from the cursor moved by g - f; the cursor goes back to num once the
        // list is rebuilt.
        SetCursorX(GetCursorX() + (-f + g));
        int num2;
        System.Collections.Generic.List<Node2> collection = LayoutRun(c, b + 1, new WrapItem(parser.ComputeStateDelta(), 0), d, e, out num2);
        list.AddRange(collection);
        if (num2 < c.agby().Count)
        {
            list.AddRange(c.agby().GetRange(num2 + 1, c.agby().Count - num2 - 1));
        }
        c.agbz(list);
        // The outer WrapItem takes the cursor position reached after the run.
        wrapItem.ctgy(GetCursorX());
        parser.SetPendingState(parser.ComputeStateDelta());
        SetCursorX(num);
        a = c.agby()[b];
        return false;
    }

    protected override void UpdateIndex(Node2 a, ref int b)
    {
        // WrapItems inserted by HandleMarker are replayed here: the cursor advances by evij, b
        // becomes the cursor plus ctgx, and pending state takes evig.
        if (a.fach() == NodeKind4.Wrap)
        {
            WrapItem wrapItem = (WrapItem)a;
            SetCursorX(GetCursorX() + wrapItem.evij());
            b = GetCursorX() + wrapItem.ctgx();
            ((ExpressionParser4)GetContext()).SetPendingState(wrapItem.evig());
        }
    }

    protected override void OnTextRunEnd(StyledElement a)
    {
        ExpressionParser4 parser = (ExpressionParser4)GetContext();
        // Modes are popped until the top reads None, and each one above LastEmbedding adds 10000
        // to ExtraCount. One more PopMode follows.
        while (parser.PeekMode() != ListLevelKind.None)
        {
            if (parser.PeekMode() > ListLevelKind.LastEmbedding)
            {
                parser.SetExtraCount(parser.GetExtraCount() + 10000);
            }

            parser.PopMode();
        }

        parser.PopMode();
        // A RightToLeft element leaves pending state at 1 for what follows.
        if (a.agca() == BlockNode3.ParagraphKind.RightToLeft)
        {
            parser.SetPendingState(1);
        }
    }

    internal override int GetBlockIndent(StyledElement a)
    {
        // The indent is negated in pending state 1, so a blov of 40 gives -40.
        return (((ExpressionParser4)GetContext()).GetPendingState() != 1) ? a.blov : (-a.blov);
    }

    protected override void OnLevelChanged(int a)
    {
        if (((ExpressionParser4)GetContext()).GetPendingState() == 1)
        {
            SetCursorX(GetCursorX() - a);
        }
    }
}
