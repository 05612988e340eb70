/*
 * Normalises the whitespace in a formatting-object tree one node at a time, following the
 * linefeed, white-space and collapse settings of the enclosing block. TrackNode finds the
 * governing block from a stack of open blocks and scans the node's text in HandleWhiteSpace. It
 * carries a pending-whitespace flag and saved cursors across calls, so whitespace at the edges of
 * inline nodes is settled once later text or the block end is seen. ProcessNode and Reset clear
 * that carried state.
 */
using System.Collections.Generic;

internal sealed class TreeContext
{
    /// <summary>
    /// True inside a run of kept whitespace, which makes a later space collapse.
    /// </summary>
    private bool inWhiteSpace;
    /// <summary>
    /// Count of non-whitespace characters from the last HandleWhiteSpace pass; zero means the text
    /// was all whitespace.
    /// </summary>
    private int nonWhiteSpaceCount;
    /// <summary>
    /// These three are loaded from the governing block on each TrackNode call, or set to 147, 149
    /// and 63 when there is no block.
    /// </summary>
    private int linefeedTreatment;
    private int whiteSpaceTreatment;
    private int whiteSpaceCollapse;
    private bool endOfBlock;
    private bool nextChildIsBlockLevel;
    private ChainedCharReader charIter;
    /// <summary>
    /// Whitespace starts of earlier inline nodes, kept until it is known whether text follows them;
    /// the list is created lazily.
    /// </summary>
    private List<CheckpointEntry> pendingInlines;
    /// <summary>
    /// Captured each time a character is read outside whitespace, so it points at where the current
    /// run began.
    /// </summary>
    private CharCursor firstWhiteSpaceInSeq;
    /// <summary>
    /// Passes whitespace on to the next call, whose text then starts with inWhiteSpace set.
    /// </summary>
    private bool pendingWhiteSpace;
    private bool blockStart;
    private bool afterLinefeed = true;
    /// <summary>
    /// Blocks whose children are still being visited; the top one governs nodes that are not
    /// blocks.
    /// </summary>
    private Stack<ComputedStyleBox> nestedBlocks = new Stack<ComputedStyleBox>();

    /// <summary>
    /// Graphics, foreign objects and kinds 50 and 51 end any carried whitespace; kinds 83 and 84
    /// also drop the pending inline cursors.
    /// </summary>
    public void ProcessNode(Node10 node)
    {
        int kind = node.GetNodeKind();
        if (kind == (int)PropertyId.FO_EXTERNAL_GRAPHIC || kind == (int)PropertyId.FO_INSTREAM_FOREIGN_OBJECT || kind == 50 || kind == 51)
        {
            pendingWhiteSpace = false;
            blockStart = false;
        }
        else if (kind == 83 || kind == 84)
        {
            if (pendingInlines != null)
            {
                pendingInlines.Clear();
            }
            pendingWhiteSpace = false;
            blockStart = false;
        }
    }

    public void TrackNode(StyleBase node, Node10 firstTextNode, Node10 nextChild)
    {
        ComputedStyleBox block = null;
        bool blockPopped = false;
        int kind = node.GetNodeKind();

        // A block seen for the first time is pushed only if more children follow; otherwise it is
        // marked as popped so the stack stays balanced.
        if ((PropertyId)kind == PropertyId.FO_BLOCK)
        {
            block = (ComputedStyleBox)(object)node;
            if (nestedBlocks.Count == 0 || !ReferenceEquals(node, nestedBlocks.Peek()))
            {
                if (nextChild != null)
                {
                    nestedBlocks.Push(block);
                }
                else
                {
                    blockPopped = true;
                }
                blockStart = true;
            }
            else if (nextChild == null)
            {
                // A later visit to the open block with no further children closes it.
                nestedBlocks.Pop();
                blockPopped = true;
            }
        }
        else if ((PropertyId)kind == PropertyId.FO_RETRIEVE_MARKER)
        {
            // Climbs from the marker's parent to the first kind 3 or kind 70 node; only a kind 3
            // ancestor is pushed as the block.
            Node10 ancestor = node;
            do
            {
                ancestor = ancestor.GetParent();
            }
            while (ancestor.GetNodeKind() != 3 && ancestor.GetNodeKind() != 70);

            if (ancestor.GetNodeKind() == 3)
            {
                block = (ComputedStyleBox)(object)ancestor;
                nestedBlocks.Push(block);
            }
        }
        else if (nestedBlocks.Count != 0)
        {
            block = nestedBlocks.Peek();
        }

        if (block != null)
        {
            linefeedTreatment = block.GetColumnCount();
            whiteSpaceCollapse = block.GetFlexGrow();
            whiteSpaceTreatment = block.GetRowCount();
        }
        else
        {
            linefeedTreatment = 147;
            whiteSpaceCollapse = 149;
            whiteSpaceTreatment = 63;
        }

        endOfBlock = nextChild == null && ReferenceEquals(node, block);

        // A node without text only adjusts flags, and it flushes pending inlines at the block end.
        if (firstTextNode == null)
        {
            bool inBodyLayer = kind == 39 && node.GetParent() is ShapeLayer3 layer && layer.GetBodyLayout().GetEnumValue() != 95;
            afterLinefeed = ReferenceEquals(node, block) && node.firstChild == null;
            if (kind == 15 || inBodyLayer || afterLinefeed)
            {
                pendingWhiteSpace = false;
            }
            if ((endOfBlock && node.parent.GetNodeKind() == 36) || inBodyLayer)
            {
                blockStart = false;
            }
            nonWhiteSpaceCount = 0;
            if (endOfBlock)
            {
                ProcessPendingInlines();
            }
            return;
        }

        // Carried whitespace makes this text start inside a run, so a leading space collapses into
        // it.
        charIter = new ChainedCharReader(node, firstTextNode);
        if (pendingWhiteSpace || pendingInlines != null && pendingInlines.Count != 0)
        {
            inWhiteSpace = true;
            pendingWhiteSpace = false;
        }
        else
        {
            inWhiteSpace = false;
        }

        if (ReferenceEquals(node, block) || block == null || kind == 64 && ReferenceEquals(node.GetParent(), block))
        {
            // Text that is the first child sits at a line start; otherwise kinds 3, 72, 71, 15, 40
            // and 4 in firstTextNode.siblings[0] count as a break.
            if (ReferenceEquals(firstTextNode, node.firstChild))
            {
                afterLinefeed = true;
            }
            else
            {
                int previousKind = firstTextNode.siblings[0].GetNodeKind();
                afterLinefeed = previousKind == 3 || previousKind == 72 || previousKind == 71
                    || previousKind == 15 || previousKind == 40 || previousKind == 4;
            }
        }

        if (blockStart)
        {
            afterLinefeed = true;
        }

        // For kind 81, the first ancestor that is not kind 81 decides: kind 16, 70, 4 or 75 makes
        // the last child count as endOfBlock.
        if (kind == 81)
        {
            Node10 ancestor = node.parent;
            int ancestorKind = ancestor.GetNodeKind();
            while (ancestorKind == 81)
            {
                ancestor = ancestor.parent;
                ancestorKind = ancestor.GetNodeKind();
            }
            if (ancestorKind == 16 || ancestorKind == 70 || ancestorKind == 4 || ancestorKind == 75)
            {
                endOfBlock = nextChild == null;
            }
        }

        if (nextChild != null)
        {
            int nextKind = nextChild.GetNodeKind();
            // Unlike the line-start check above, kind 15 does not count here.
            nextChildIsBlockLevel = nextKind == 3 || nextKind == 72 || nextKind == 71 || nextKind == 40 || nextKind == 4;
        }
        else
        {
            nextChildIsBlockLevel = false;
        }

        HandleWhiteSpace();

        if (nonWhiteSpaceCount != 0)
        {
            blockStart = false;
        }

        // Pending whitespace before a block end or a block-level child is settled now.
        if (ReferenceEquals(node, block) && (endOfBlock || nextChildIsBlockLevel))
        {
            ProcessPendingInlines();
        }

        if (nextChild == null)
        {
            if (!ReferenceEquals(node, block))
            {
                // Text followed pending inlines: several are handled by
                // RemoveExtraPendingWhiteSpace, and a single one is dropped.
                if (nonWhiteSpaceCount > 0 && pendingInlines != null)
                {
                    if (pendingInlines.Count > 1)
                    {
                        RemoveExtraPendingWhiteSpace();
                    }
                    else
                    {
                        pendingInlines.Clear();
                    }
                }
                // Still in whitespace when firstTextNode.GetCharIterator().IsEmpty() is true, so
                // the node's run start is saved as a pending inline.
                if (inWhiteSpace && firstTextNode.GetCharIterator().IsEmpty())
                {
                    AddPendingInline(node);
                }
            }
            else
            {
                if (nestedBlocks.Count != 0 && !blockPopped)
                {
                    nestedBlocks.Pop();
                }
                charIter = null;
                firstWhiteSpaceInSeq = null;
            }
        }
        else
        {
            if (nonWhiteSpaceCount != 0 && pendingInlines != null)
            {
                pendingInlines.Clear();
            }
            // Nothing is carried forward when linefeedTreatment or whiteSpaceTreatment is 108.
            if (linefeedTreatment != 108 && whiteSpaceTreatment != 108)
            {
                // Whitespace-only text after pending inlines is read again with PeekChar and
                // Rewind, and the call ends without setting pendingWhiteSpace.
                if (nonWhiteSpaceCount == 0 && inWhiteSpace && pendingInlines != null && pendingInlines.Count != 0)
                {
                    charIter = new ChainedCharReader(node, firstTextNode);
                    while (charIter.IsEmpty())
                    {
                        charIter.PeekChar();
                        charIter.Rewind();
                    }
                    return;
                }
                // For example, text ending in a kept space leaves inWhiteSpace true, so the next
                // sibling starts inside that run.
                if (inWhiteSpace || afterLinefeed && nonWhiteSpaceCount == 0)
                {
                    pendingWhiteSpace = true;
                }
            }
        }
    }

    /// <summary>
    /// Clears the collections, reader and cursor, but leaves the boolean and int flags as they are.
    /// </summary>
    internal void Reset()
    {
        if (pendingInlines != null)
        {
            pendingInlines.Clear();
        }
        nestedBlocks.Clear();
        charIter = null;
        firstWhiteSpaceInSeq = null;
    }

    public void TrackNode(StyleBase node, Node10 firstTextNode)
    {
        TrackNode(node, firstTextNode, null);
    }

    /// <summary>
    /// Walks charIter while IsEmpty is true, rewriting or rewinding characters; nonWhiteSpaceCount
    /// restarts at zero on each call.
    /// </summary>
    private void HandleWhiteSpace()
    {
        WhitespaceScanner scanner = new WhitespaceScanner(charIter, this);
        nonWhiteSpaceCount = 0;
        while (charIter.IsEmpty())
        {
            if (!inWhiteSpace)
            {
                firstWhiteSpaceInSeq = charIter.CloneReader();
            }
            char current = charIter.PeekChar();
            // A class 1 character becomes a space when linefeedTreatment is 147, and a tab does
            // unless whiteSpaceTreatment is 108; current is updated so the switch sees the space.
            if (CharacterClassifier3.ClassifyWhitespace(current) == 1 && linefeedTreatment == 147)
            {
                current = ' ';
                charIter.Write(' ');
            }
            else if (current == '\t' && whiteSpaceTreatment != 108)
            {
                current = ' ';
                charIter.Write(' ');
            }
            else if (current == '\u009D')
            {
                charIter.Rewind();
                continue;
            }

            switch (CharacterClassifier3.ClassifyWhitespace(current))
            {
                case 4:
                    // With whiteSpaceCollapse 149, in "a   b" the first space goes to the branch
                    // below and, if kept, sets inWhiteSpace; the other two are rewound, leaving
                    // one space.
                    if (inWhiteSpace && whiteSpaceCollapse == 149)
                    {
                        charIter.Rewind();
                    }
                    else
                    {
                        bool remove = false;
                        // FO_REGION_NAME_SPECIFIER always removes, ALTERNATIVES removes before a
                        // break, REFERENCE removes at a line start or before a break,
                        // FO_REGION_START removes at a line start, and any other value keeps the
                        // space.
                        switch ((PropertyId)whiteSpaceTreatment)
                        {
                            case PropertyId.FO_REGION_NAME_SPECIFIER:
                                remove = true;
                                break;
                            case PropertyId.FO_REPEATABLE_PAGE_MASTER_ALTERNATIVES:
                                remove = scanner.LookAheadForBreak();
                                break;
                            case PropertyId.FO_REPEATABLE_PAGE_MASTER_REFERENCE:
                                remove = afterLinefeed || scanner.LookAheadForBreak();
                                break;
                            case PropertyId.FO_REGION_START:
                                remove = afterLinefeed;
                                break;
                        }
                        if (remove)
                        {
                            charIter.Rewind();
                        }
                        else
                        {
                            inWhiteSpace = true;
                            if (current != ' ')
                            {
                                charIter.Write(' ');
                            }
                        }
                    }
                    break;
                case 1:
                    // Depending on linefeedTreatment, a linefeed is rewound, replaced by the
                    // zero-width space U+200B, or kept as a new line start; other values leave it
                    // alone.
                    switch ((PropertyId)linefeedTreatment)
                    {
                        case PropertyId.FO_REGION_NAME_SPECIFIER:
                            charIter.Rewind();
                            break;
                        case PropertyId.PR_MARGIN_BOTTOM:
                            charIter.Write('\u200B');
                            inWhiteSpace = false;
                            break;
                        case PropertyId.PR_FONT_WEIGHT:
                            scanner.ResetScan();
                            inWhiteSpace = false;
                            afterLinefeed = true;
                            break;
                    }
                    break;
                default:
                    // Any other character ends the run and the line start, and clears the
                    // scanner's cached break.
                    inWhiteSpace = false;
                    afterLinefeed = false;
                    nonWhiteSpaceCount++;
                    scanner.ResetScan();
                    break;
            }
        }
    }

    private void AddPendingInline(StyleBase node)
    {
        if (pendingInlines == null)
        {
            pendingInlines = new List<CheckpointEntry>(5);
        }
        pendingInlines.Add(new CheckpointEntry(node, firstWhiteSpaceInSeq));
    }

    /// <summary>
    /// Goes from the last entry to the first, reading each one except the first through from its
    /// cursor, and removes them all, which leaves charIter at the first entry's cursor.
    /// </summary>
    private void RemoveExtraPendingWhiteSpace()
    {
        if (pendingInlines != null && pendingInlines.Count != 0)
        {
            int index = pendingInlines.Count;
            while (--index >= 0)
            {
                CheckpointEntry entry = pendingInlines[index];
                charIter = (ChainedCharReader)entry.SavedCursor;
                if (index != 0)
                {
                    while (charIter.IsEmpty())
                    {
                        charIter.PeekChar();
                        charIter.Rewind();
                    }
                }
                pendingInlines.Remove(entry);
            }
        }
    }

    /// <summary>
    /// With no text seen since, each saved run is scanned again from its cursor, starting with the
    /// last; with text seen, the entries are dropped.
    /// </summary>
    private void ProcessPendingInlines()
    {
        if (pendingInlines != null && pendingInlines.Count != 0)
        {
            if (nonWhiteSpaceCount == 0)
            {
                int index = pendingInlines.Count;
                while (--index >= 0)
                {
                    CheckpointEntry entry = pendingInlines[index];
                    charIter = (ChainedCharReader)entry.SavedCursor;
                    HandleWhiteSpace();
                    pendingInlines.Remove(entry);
                }
                return;
            }
            pendingInlines.Clear();
        }
    }

    /// <summary>
    /// Looks ahead from the current position to tell whether a break follows the whitespace,
    /// caching a true answer until ResetScan.
    /// </summary>
    private sealed class WhitespaceScanner
    {
        private bool breakAhead;
        private ChainedCharReader reader;
        private TreeContext owner;

        internal WhitespaceScanner(CharCursor cursor, TreeContext context)
        {
            reader = (ChainedCharReader)cursor;
            owner = context;
        }

        internal bool LookAheadForBreak()
        {
            if (!breakAhead)
            {
                CharCursor lookAhead = reader.CloneReader();
                while (lookAhead.IsEmpty())
                {
                    int charClass = CharacterClassifier3.ClassifyWhitespace(lookAhead.PeekChar());
                    if (charClass == 1)
                    {
                        // A linefeed counts as a break only when linefeedTreatment is 108;
                        // otherwise the scan goes on.
                        if (owner.linefeedTreatment == 108)
                        {
                            breakAhead = true;
                            return breakAhead;
                        }
                    }
                    else if (charClass != 4)
                    {
                        return breakAhead;
                    }
                }
                // Running out of text counts as a break only before a block-level child or at the
                // block end.
                breakAhead = owner.nextChildIsBlockLevel || owner.endOfBlock;
            }
            return breakAhead;
        }

        internal void ResetScan()
        {
            breakAhead = false;
        }
    }

    private sealed class CheckpointEntry
    {
        internal CharCursor SavedCursor;

        internal CheckpointEntry(StyleBase node, CharCursor cursor)
        {
            SavedCursor = cursor;
        }
    }
}
