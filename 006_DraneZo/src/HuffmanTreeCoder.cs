/*
 * Supplies the IScanner hooks for a scanner whose state lives in an entry table reached through
 * bopy(); entry 0 holds the root link in bosp. Some methods build and clear chains of entries kept
 * in ascending bosm order, with counts from bopq().ddhk. UpdateCurrentCount looks those counts up
 * and stores the result with borl(0, …), and the decode methods and WriteCode read it back with
 * bork(0). A shift mode, switched on only in LoadActiveRecord, gates the TableCell width and
 * offset bookkeeping. baseIndex is saved and restored as an Int32.
 */
using System;
using System.Collections.Generic;
internal sealed class HuffmanTreeCoder : IScanner
{
    private RepeatNode2 activeBlock;

    private int baseIndex;

    private int currentBase;

    private bool isShiftActive = false;

    private readonly int[] expectedValues = new int[3];

    /// <summary>
    /// Indexed by a CellSpacing value cast to int, so only values 0 to 3 fit; SaveCounts fills the
    /// slots and LoadSavedCounts reads them back.
    /// </summary>
    private readonly int[] savedWidths = new int[4];

    private readonly int[] savedOffsets = new int[4];

    internal HuffmanTreeCoder()
    {
    }

    protected override ushort RootOffset
    {
        get
        {
            ushort rootOffset = bopy()[0].bosp;

            return rootOffset;
        }
        set
        {
            bopy()[0].bosp = value;
        }
    }

    protected override RepeatNode2 ActiveBlock
    {
        get
        {
            RepeatNode2 block = activeBlock;

            return block;
        }
        set
        {
            activeBlock = value;
        }
    }

    protected override void LoadActiveRecord()
    {
        // Clearing the flag first means every early return below leaves shift mode off.
        isShiftActive = false;
        if (bopq().fqgm() <= 0)
        {
            return;
        }

        TextPlacement placement = activeBlock.operand;
        if (placement.horizontal.goqw <= 0 || placement.horizontal.goqx <= 0 || bopt().__n262aba43d16d80bf256e52cd(3) != 0 || bopt().__n262aba43d16d80bf256e52cd(4) != 0 || bopt().__n262aba43d16d80bf256e52cd(5) != 0)
        {
            return;
        }

        isShiftActive = true;
        expectedValues[0] = 0;
        expectedValues[1] = 0;
        expectedValues[2] = 0;
        // Only the slot named by goqx holds goqw; with goqx 2 and goqw 40 the array becomes {0,
        // 40, 0}, which TryComputeBudget later compares with bops() indices 3 to 5.
        expectedValues[placement.horizontal.goqx - 1] = placement.horizontal.goqw;
    }

    protected override int AppendMatchedItems(List<ResourceBase2> textSymbols, int index, List<ColumnSpec> textSymbolCodes)
    {
        if (!bopq().fqgq())
        {
            return 0;
        }

        // The codes go to the front in list order, because the reversed build is reversed back.
        // The loop then visits the first index symbols that were already there, now shifted right
        // by codeCount: for codes [A, B] and index 3, positions 2 to 4 are scanned.
        int codeCount = textSymbolCodes.Count;
        List<ResourceBase2> prefix = new List<ResourceBase2>();

        int i = (codeCount - 1);
        while (i >= 0)
        {
            prefix.Add(new PixelFormat2(0, PixelFormat2.GetPreviousBitDepth(textSymbolCodes[i])));

            i--;
        }

        prefix.Reverse();

        textSymbols.InsertRange(0, prefix);

        for (i = codeCount; i < index + codeCount; i++)
        {
            if (textSymbols[i].GetCategory() != NodeKind13.gysx)
            {
                continue;
            }

            ApplyMarker((PixelFormat2)textSymbols[i], textSymbolCodes);
        }

        return codeCount;
    }

    protected override void ApplyMarker(PixelFormat2 run, List<ColumnSpec> textSymbolCodes)
    {
        // Acts like a stack. A symbol that is not high bit depth pushes its rounded code; a high
        // one pops the last code only when that code equals its padded bit depth.
        if (!run.IsHighBitDepth())
        {
            textSymbolCodes.Add(PixelFormat2.RoundUpBitDepth(run.cakh));
            return;
        }
        if (textSymbolCodes.Count > 0 && textSymbolCodes[textSymbolCodes.Count - 1] == run.GetPaddedBitDepth())
        {
            textSymbolCodes.RemoveAt(textSymbolCodes.Count - 1);
        }
    }

    protected override void SkipItems(List<ResourceBase2> textSymbols, ref int length)
    {
    }

    protected override void __n0182c37f26fb5bebfe1ef7db(List<ResourceBase2> textSymbols, ref int length)
    {
        // Inserts just after the item at the old length and leaves length on the new item, so
        // length 4 puts the node at 5.
        length = (length + 1);
        textSymbols.Insert(length, RepeatNode2.Create(bopq().fqdw(), TokenType.Option8));
    }

    protected override int __n5082facde840cb363b424f19(List<ResourceBase2> textSymbols, int index, List<ColumnSpec> textSymbolCodes)
    {
        if (!bopq().fqgq())
        {
            return 0;
        }

        int codeCount = textSymbolCodes.Count;
        if (codeCount == 0)
        {
            return 0;
        }

        List<ResourceBase2> prefix = new List<ResourceBase2>();

        // Unlike AppendMatchedItems, no reversal follows, so codes [A, B, C] land at index as C',
        // B', A'.
        int i = (codeCount - 1);
        while (i >= 0)
        {
            prefix.Add(new PixelFormat2(0, textSymbolCodes[i]));

            i--;
        }

        textSymbols.InsertRange(index, prefix);

        return codeCount;
    }

    /// <summary>
    /// Element 0 is both a value and the largest allowed position. With {3, 10, 20, 30}, a request
    /// for 7 is clamped to 3 and returns 30.
    /// </summary>
    protected override int GetNearestValue(int reuseContexts)
    {
        NodeSequence sequence = bopq().ddgx();
        if (sequence == null)
        {
            return bopq().fqfe();
        }
        int position = reuseContexts;
        if (position > sequence.GetFirstValues()[0])
        {
            position = sequence.GetFirstValues()[0];
        }

        return sequence.GetFirstValues()[position];
    }

    /// <summary>
    /// The position is the gap temp0 - b. Without a table, only a gap of exactly 1 has a value
    /// (fqew()); every other gap gives 0.
    /// </summary>
    protected override int GetDistanceValue(int temp0, int b)
    {
        NodeSequence sequence = bopq().ddgy();
        if (sequence != null)
        {
            int position = (temp0 - b);
            if (position > sequence.GetFirstValues()[0])
            {
                position = sequence.GetFirstValues()[0];
            }

            return sequence.GetFirstValues()[position];
        }
        else if ((temp0) == (b + 1))
        {
            return bopq().fqew();
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The position is c - b - 1, and d chooses both the table and the fallback. Without a table,
    /// only c = b + 2, the position-1 case, gives fqey() or fqex().
    /// </summary>
    protected override int GetSkipValue(int b, int c, bool d)
    {
        NodeSequence sequence = d ? bopq().ddha() : bopq().ddgz();
        if (sequence != null)
        {
            int position = (c - b - 1);
            if (position > sequence.GetFirstValues()[0])
            {
                position = sequence.GetFirstValues()[0];
            }

            return sequence.GetFirstValues()[position];
        }
        else if ((b + 2) == c)
        {
            return d ? bopq().fqey() : bopq().fqex();
        }
        else
        {
            return 0;
        }
    }

    internal override void RefreshBaseIndex()
    {
        // The slot at baseIndex + bopw(), wrapped to ushort, matches only when its bosj equals
        // bopw(). Otherwise currentBase becomes 0, which sends UpdateCurrentCount to bopq().ddhk.
        if (bopy()[((ushort)(baseIndex + bopw()))].bosj != bopw())
        {
            currentBase = 0;
            return;
        }

        currentBase = bopy()[((ushort)(baseIndex + bopw()))].bosi;
    }

    protected override void ResetCounters(TableCell location)
    {
        if (!isShiftActive)
        {
            return;
        }

        location.bosg = 0;
        location.bosh = 0;
    }

    protected override void TryReadFlag(PixelFormat2 run, ref bool italics)
    {
        // Only cakh values below 4 set the flag, to whether the value is odd: 3 gives true and 2
        // gives false. Values of 4 and above leave italics as passed in.
        if ((int)(run.cakh) < 4)
        {
            italics = FixedPointMath.IsOdd((int)run.cakh);
        }
    }

    /// <summary>
    /// Uses the same threshold as GetCodeSize: -1 for a PixelFormat2 with cakh 4 or more, and 1 for
    /// anything else, null included.
    /// </summary>
    protected override int CompareByType(ResourceBase2 textSymbolToStart)
    {
        PixelFormat2 format = textSymbolToStart as PixelFormat2;
        return ((format != null && (int)format.cakh >= 4) ? -1 : 1);
    }

    /// <summary>
    /// With a nonzero currentBase, the count comes from entry currentBase + prevCount, and is used
    /// only when that entry's bosj equals prevCount; otherwise it is 0.
    /// </summary>
    private void UpdateCurrentCount(int prevCount)
    {
        ushort count = 0;
        if (currentBase == 0)
        {
            count = (ushort)bopq().ddhk(prevCount);
        }
        else
        {
            count = ((bopy()[((ushort)(currentBase + prevCount))].bosj == prevCount) ? bopy()[((ushort)(currentBase + prevCount))].bosk : ((ushort)0));
        }

        borl(0, count);
    }

    protected override bool TryDecodeShort(int currentCount, ref int d)
    {
        UpdateCurrentCount(currentCount);

        if (bork(0) == 0)
        {
            return false;
        }

        // A nonzero count gives d = 2 when it equals currentCount or when fqgr() is positive, and
        // 1 otherwise. A zero count returns false with d unchanged.
        if (bork(0) == currentCount || bopq().fqgr() > 0)
        {
            d = 2;
        }
        else
        {
            d = 1;
        }

        return true;
    }

    protected override bool TryDecodeLong(int currentCount, byte extraBit, ref int d)
    {
        UpdateCurrentCount(currentCount);

        // Returns true with d = 3 when the count is 0 or extraBit is 63; otherwise it returns
        // false with d unchanged.
        if ((bork(0) == 0) || (extraBit == 63))
        {
            d = 3;

            return true;
        }

        return false;
    }

    protected override void WriteCode(byte b, int currentCount)
    {
        // currentCount is ignored; b receives whatever the last UpdateCurrentCount left in slot 0.
        borl(b, bork(0));
    }

    protected override int GetCodeSize(ResourceBase2 run)
    {
        PixelFormat2 format = run as PixelFormat2;
        return ((format != null && (int)format.cakh >= 4) ? 4 : 1);
    }

    protected override void ApplyPendingShift(TableCell stripLocation)
    {
        if (!isShiftActive)
        {
            return;
        }

        // A zero bosg ends shift mode. Otherwise the operand is rebuilt at offset + bosg - bosh,
        // so offset 100, bosg 12 and bosh 5 give 107.
        int shift = stripLocation.bosg;
        if (shift == 0)
        {
            isShiftActive = false;
            return;
        }

        activeBlock.operand = (new TextPlacement(((activeBlock.operand.offset + shift) - stripLocation.bosh), 0, activeBlock.operand.horizontal.goqx, activeBlock.operand.esvi.goqw, activeBlock.operand.esvi.goqx));
    }

    protected override void LoadSavedCounts(TableCell stripLocation, int i)
    {
        if (!isShiftActive)
        {
            return;
        }

        stripLocation.bosg = savedWidths[i];
        stripLocation.bosh = savedOffsets[i];
    }

    protected override void WriteDebugTrace(TableCell stripLocation, bool isL)
    {
        if (!isShiftActive)
        {
            return;
        }

        bopq().fqdc().cgvz(StringDecoder2.GetString(1579632923)).cgwo(stripLocation.bosg).cgvz(isL ? StringDecoder2.GetString(1579632935) : StringDecoder2.GetString(1579632941)).cgwo(stripLocation.bosh);
    }

    protected override bool TryComputeBudget(bool cutOnLeft, TableCell stripLocation, ref ushort prev, ref CellSpacing diff, ref int deltaWidth, ref int currentStripWidth)
    {
        if (!isShiftActive)
        {
            return false;
        }

        // The strip width is zeroed here and restored only on the path that computes a delta, so
        // every false return below leaves it at 0.
        int savedStripWidth = currentStripWidth;
        currentStripWidth = 0;

        if (!cutOnLeft)
        {
            return false;
        }

        if (stripLocation.bosg == 0 || stripLocation.bosh <= 0 || bops().__n262aba43d16d80bf256e52cd(3) != expectedValues[0] || bops().__n262aba43d16d80bf256e52cd(4) != expectedValues[1] || bops().__n262aba43d16d80bf256e52cd(5) != expectedValues[2])
        {
            return false;
        }

        // The sign of bosg chooses the base: bops() index 2 when positive, index 6 when negative.
        deltaWidth = ((stripLocation.bosg > 0) ? bops().__n262aba43d16d80bf256e52cd(2) : bops().__n262aba43d16d80bf256e52cd(6));
        if (deltaWidth <= 0)
        {
            return false;
        }

        currentStripWidth = savedStripWidth;
        bool overflow = false;
        deltaWidth = FixedPointMath.ModularMultiply(deltaWidth, stripLocation.bosg, stripLocation.bosh, 1073741823, ref overflow);
        if (bopq().fqgm() < (1000))
        {
            deltaWidth = FixedPointMath.ModularMultiply(deltaWidth, bopq().fqgm(), (1000), 1073741823, ref overflow);
        }

        // On overflow the delta is pinned to 1073741823, carrying the sign of bosg.
        if (overflow)
        {
            deltaWidth = ((stripLocation.bosg > 0) ? 1073741823 : -1073741823);
        }

        if (deltaWidth > 0)
        {
            if (deltaWidth > currentStripWidth)
            {
                deltaWidth = currentStripWidth;
            }

            if (deltaWidth > ((7230584)) && bops().__n262aba43d16d80bf256e52cd(2) < 1663497)
            {
                prev = 10000;
                diff = CellSpacing.gwkj;
                return true;
            }

            prev = ((ushort)(FixedPointMath.ComputeScale(deltaWidth, bops().__n262aba43d16d80bf256e52cd(2))));
            // A scale above 99 gives gwkj, 13 to 99 gives gwkk, and 12 or less gives gwkl; for
            // example, 50 picks gwkk.
            diff = ((prev > 12) ? ((prev > 99) ? CellSpacing.gwkj : CellSpacing.gwkk) : CellSpacing.gwkl);
            return true;
        }
       else if (deltaWidth < 0)
        {
            if (-deltaWidth > bops().__n262aba43d16d80bf256e52cd(6))
            {
                deltaWidth = -bops().__n262aba43d16d80bf256e52cd(6);
            }

            prev = ((ushort)(FixedPointMath.ComputeScale(-deltaWidth, bops().__n262aba43d16d80bf256e52cd(6))));
            diff = ((prev > 12) ? CellSpacing.gwkm : CellSpacing.gwkl);

            return true;
        }

        // A zero delta still returns true, with prev and diff left as passed in.
        return true;
    }

    protected override void ComputeBias(bool cutOnLeft, ref int deltaWidth, ref int currentStripWidth)
    {
        if (!isShiftActive)
        {
            return;
        }

        // With cutOnLeft the width becomes 0, so the bias is 0. Otherwise a positive width takes
        // bops() index 2 and a negative one takes index 6.
        if (cutOnLeft)
        {
            currentStripWidth = 0;
        }

        deltaWidth = ((currentStripWidth > 0) ? bops().__n262aba43d16d80bf256e52cd(2) : ((currentStripWidth < 0) ? bops().__n262aba43d16d80bf256e52cd(6) : 0));
    }

    protected override void SaveCounts(CellSpacing c, int lineOffset, int width)
    {
        if (!isShiftActive)
        {
            return;
        }

        savedWidths[((int)(c))] = width;
        savedOffsets[((int)(c))] = lineOffset;
    }

    internal override void ResyncBase()
    {
        if (bopq().ddbi() && boqj())
        {
            currentBase = 0;
            return;
        }

        RefreshBaseIndex();
    }

    internal override void __n8e84bebbe71b2f7552887877()
    {
        ushort symbol = bopw();

        bool b = false;
        ushort node = 0;
        ushort parent = 0;

        // Walks the bosp chain from entry 0 until it reaches the end or the first node whose bosm
        // is not below symbol; boro supplies a node when there is no exact match.
        do
        {
            parent = node;
            node = bopy()[parent].bosp;
        }
        while (node > 0 && symbol > bopy()[node].bosm);

        if (node == 0 || symbol < bopy()[node].bosm)
        {
            node = boro(node, parent, symbol, b);
        }

        parent = node;
        node = bopy()[parent].boso;
        b = true;

        symbol = 0;
        while (symbol <= 255)
        {
            int count = bopq().ddhk(symbol);

            // Symbol 255 is written when no earlier symbol was, so the child chain is never empty.
            if ((count > 0) || ((symbol == 255) && b))
            {
                if (node == 0)
                {
                    node = boro(
                        node,
                        parent,
                        symbol,
                        b);
                }
                else
                {
                    bopy()[node].bosm = ((byte)symbol);
                }

                // The (byte) cast keeps the low 8 bits, so a count of 300 is stored as 44.
                bopy()[node].bosk = ((byte)count);

                parent = node;
                node = bopy()[parent].bosp;

                b = false;
            }

            symbol++;
        }

        if (b)
        {
            bopy()[parent].boso = 0;
            return;
        }

        // Ending the chain here drops any older nodes left after the last one written.
        bopy()[parent].bosp = 0;
    }

    protected override void ResetState()
    {
        RootOffset = 0;
        baseIndex = 0;
    }

    protected override void InitializeTable()
    {
        dxm emptyEntry = new dxm();

        // For an empty table, entries 0 to 256 (257 in all) are cleared and 256 is passed to boqi.
        if (boqh() == 0)
        {
            ushort index = 0;

            while (index <= 256)
            {
                bopy()[index] = emptyEntry;
                index++;
            }

            boqi(256);
        }
        else
        {
            if (RootOffset > 0)
            {
                bori(RootOffset);
            }

            if (boqd() > 0)
            {
                bori(boqd());
            }

            ushort index = 0;
            do
            {
                // next is read before the entry is overwritten, because clearing the entry would
                // lose the link; the walk stops once an index passes boqh().
                ushort next = bopy()[index].bosi;
                bopy()[index] = emptyEntry;

                index = next;
            }
            while (index <= boqh());
        }

        bopy()[0].bosj = 63;
    }

    protected override void __n578d2a930274f160efbced83()
    {
        RootOffset = borf(RootOffset);
    }

    protected override void RebuildLinks()
    {
        if (RootOffset <= 0)
        {
            return;
        }

        if (boqd() <= 0)
        {
            return;
        }

        // Maps each byte value to itself plus 2, so 0 maps to 2 and 255 maps to 257.
        ushort index = 0;
        while (index <= 0xff)
        {
            boqg()[((byte)index)] = ((ushort)(index + 2));
            index++;
        }

        borg(RootOffset);
        borh(RootOffset);

        baseIndex = boqf()[RootOffset];
    }

    protected override void WriteBaseTo(BinaryRecordWriter result)
    {
        // LoadBaseFrom reads this same Int32 back, so the two methods must stay in step.
        result.WriteInt32(baseIndex);
    }

    protected override void LoadBaseFrom(ResourceReader2 grbd)
    {
        baseIndex = grbd.ReadInt32();
    }
}
