/*
 * Walks the tokens of a formula and sets a match flag when the formula refers to an external link
 * whose IsFileLink is true. The reference can be direct, through a 3D reference or a NameX token,
 * or indirect, through a defined name whose own formula does so. Results are cached per link in
 * externalLinkFlags and per name in nameFlags. When GetBit is true, the result read through
 * IsBitSet is reused; otherwise the entry is examined and SetBit records it. The flag sets can be
 * passed in and are shared with nested cursors, so one cache serves many formulas, and ClearMatch
 * resets only the match flag between them.
 */
using System;
using Aspose.Cells;

internal sealed class NameSearchCursor : FormulaTokenVisitor
{
    [FieldFlag]
    private readonly WorksheetCollection worksheets;
    private readonly BitSet externalLinkFlags;
    private readonly BitSet nameFlags;
    private bool matched;
    internal NameSearchCursor(WorksheetCollection worksheets, FormulaTokenReader reader) : base(reader)
    {
        this.worksheets = worksheets;
        // Sizes the flag sets to the counts of cjez() entries and of cjcq, the index ranges used
        // by the link check and the name check.
        this.externalLinkFlags = BitSet.Create(this.worksheets.cjez().Count);
        this.nameFlags = BitSet.Create(worksheets.cjcq.Count);
    }
    internal NameSearchCursor(WorksheetCollection worksheets, FormulaTokenReader reader, BitSet linkFlags, BitSet nameFlags) : base(reader)
    {
        this.worksheets = worksheets;
        this.externalLinkFlags = linkFlags;
        this.nameFlags = nameFlags;
    }
    /// <summary>
    /// Used for a defined name's formula. It copies the reader, leaving the outer position
    /// untouched, and shares both flag sets.
    /// </summary>
    private NameSearchCursor(NameSearchCursor source) : base(source.inner.Copy())
    {
        this.worksheets = source.worksheets;
        this.externalLinkFlags = source.externalLinkFlags;
        this.nameFlags = source.nameFlags;
    }
    public void ClearMatch()
    {
        this.matched = false;
    }
    public bool IsMatched()
    {
        return this.matched;
    }
    public override bool OnName()
    {
        this.inner.AdvanceToken();
        return this.CheckName();
    }
    public override bool OnNameX()
    {
        this.inner.AdvanceToken();
        // The 16-bit operand indexes cjev(), and that entry's bfth is the index into both cjez()
        // and externalLinkFlags.
        int linkIndex = this.worksheets.cjev()[this.inner.ReadUInt16()].bfth;
        if (this.externalLinkFlags.GetBit(linkIndex))
        {
            if (this.externalLinkFlags.IsBitSet(linkIndex))
            {
                this.matched = true;
                return true;
            }
            // A link cached as non-matching still has its name checked if the link is internal.
            if (this.worksheets.cjez()[linkIndex].IsInternal())
            {
                return this.CheckName();
            }
        }
        else
        {
            ExternalLink link = this.worksheets.cjez()[linkIndex];
            if (link.IsFileLink())
            {
                this.externalLinkFlags.SetBit(linkIndex, true);
                this.matched = true;
                return true;
            }
            this.externalLinkFlags.SetBit(linkIndex, false);
            if (link.IsInternal())
            {
                return this.CheckName();
            }
        }
        // Neither a match nor an internal link: skips four positions and returns false.
        this.inner.AdvanceTokenBy(4);
        return false;
    }
    public override bool On3dRef()
    {
        if (this.CheckExternalSheet())
        {
            return true;
        }
        this.inner.On3dRef();
        return false;
    }
    public override bool OnArea3d()
    {
        if (this.CheckExternalSheet())
        {
            return true;
        }
        this.inner.OnArea3d();
        return false;
    }
    public override bool OnRefErr3d()
    {
        if (this.CheckExternalSheet())
        {
            return true;
        }
        this.inner.OnRefErr3d();
        return false;
    }
    public override bool OnAreaErr3d()
    {
        if (this.CheckExternalSheet())
        {
            return true;
        }
        this.inner.OnAreaErr3d();
        return false;
    }
    public override bool OnExtended()
    {
        this.inner.AdvanceToken();
        // Only an extended token followed by the value 25 goes through CheckExternalSheet.
        // Otherwise the reader steps back one position and the inner reader handles the token.
        if (this.inner.PeekToken() == 25 && this.CheckExternalSheet())
        {
            return true;
        }
        this.inner.AdvanceTokenBy(-1);
        return this.inner.OnExtended();
    }
    /// <summary>
    /// Shared by the 3D handlers. On a match it returns true and leaves the reader advanced.
    /// Otherwise it steps back three positions, so that the caller's inner handler processes the
    /// token from where it began.
    /// </summary>
    private bool CheckExternalSheet()
    {
        this.inner.AdvanceToken();
        int linkIndex = this.worksheets.cjev()[this.inner.ReadUInt16()].bfth;
        if (this.externalLinkFlags.GetBit(linkIndex))
        {
            if (this.externalLinkFlags.IsBitSet(linkIndex))
            {
                this.matched = true;
                return true;
            }
            this.inner.AdvanceTokenBy(-3);
            return false;
        }
        else
        {
            if (this.worksheets.cjez()[linkIndex].IsFileLink())
            {
                this.externalLinkFlags.SetBit(linkIndex, true);
                this.matched = true;
                return true;
            }
            this.externalLinkFlags.SetBit(linkIndex, false);
            this.inner.AdvanceTokenBy(-3);
            return false;
        }
    }
    private bool CheckName()
    {
        int nameIndex = this.inner.ReadIndex();
        if (this.nameFlags.GetBit(nameIndex))
        {
            if (this.nameFlags.IsBitSet(nameIndex))
            {
                this.matched = true;
                return true;
            }
        }
        else
        {
            Aspose.Cells.Name name = this.worksheets.cjcq[nameIndex];
            // Marks the name as non-matching before its formula is walked. A name that refers back
            // to itself, directly or through other names, then reads the cached false instead of
            // recursing without end.
            this.nameFlags.SetBit(nameIndex, false);
            if (name.cfyr.alzg != null)
            {
                // Walks the name's stored tokens in cfyr.alzg with a nested cursor. Only when that
                // walk returns false and the nested cursor has a match is the name marked as
                // matching and the match passed up.
                NameSearchCursor nested = new NameSearchCursor(this);
                nested.inner.WriteBytes(name.cfyr.alzg, 0, -1);
                if (!nested.inner.VisitTokens((ExpressionSource2)nested) && nested.matched)
                {
                    this.nameFlags.SetBit(nameIndex, true);
                    this.matched = true;
                    return true;
                }
            }
        }
        return false;
    }
}
