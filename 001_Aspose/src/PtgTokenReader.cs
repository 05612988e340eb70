/*
 * Walks the tokens of a binary formula to find whether subclass tests hit: MatchCell on
 * fixed-argument function indices, MatchSheet on variable-argument ones, and MatchName on names,
 * optionally only when the hit is the outermost call. ReadBlock loads the bytes into a
 * FormulaTokenReader, which calls back the On handlers. These return true on a hit or after
 * logging a malformed stack. depth models the operand stack as a negative value count; with
 * trackPositions, name operands are kept in positions as token positions, interleaved with
 * negative saved counts of plain values beneath them. Defined names are followed by reading their
 * definitions with CloneReader copies, remembered in visitedNames.
 */
using System;

internal abstract class PtgTokenReader : MessageHandlerBase, ExpressionSource2
{
    protected readonly FormulaTokenReader tokens;
    protected readonly Aspose.Cells.Workbook workbook;
    private readonly bool followNames;
    private readonly bool resetOnRead;
    private readonly bool checkTopLevel;
    private readonly bool trackPositions;
    /// <summary>
    /// The copying constructor passes this same instance on, so nested reads of name definitions
    /// share one record of examined names.
    /// </summary>
    private readonly BitSet visitedNames;

    private IndexList positions;
    private bool matched;
    protected int depth;

    internal PtgTokenReader(Aspose.Cells.Workbook c, bool e, bool g, bool i, bool o)
    {
        tokens = c.CreateTokenReader();
        workbook = c;
        // Names are followed only when requested and the workbook has at least one; visitedNames
        // then has an entry per name.
        if (e && c.Worksheets.NameList.Count > 0)
        {
            followNames = true;
            visitedNames = BitSet.Create(c.Worksheets.NameList.Count);
        }
        else
        {
            followNames = false;
            visitedNames = null;
        }

        resetOnRead = g;
        checkTopLevel = i;
        if (o)
        {
            positions = new IndexList(4);
            trackPositions = true;
        }
        else
        {
            positions = null;
            trackPositions = false;
        }
    }

    protected PtgTokenReader(PtgTokenReader c)
    {
        workbook = c.workbook;
        // Each copy gets its own token cursor and positions stack, and starts with depth 0 and no
        // match.
        tokens = c.tokens.Copy();
        followNames = c.followNames;
        visitedNames = c.visitedNames;
        resetOnRead = c.resetOnRead;
        checkTopLevel = c.checkTopLevel;
        trackPositions = c.trackPositions;
        if (trackPositions)
        {
            positions = new IndexList(4);
        }
    }

    internal void ResetMatch()
    {
        matched = false;
    }

    internal bool IsMatched()
    {
        return matched;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsFinalMatch()
    {
        // Only a resetOnRead reader reports a final match.
        return resetOnRead && matched;
    }

    public override bool ReadBlock(byte[] c, int e, int g)
    {
        if (resetOnRead)
        {
            matched = false;
        }

        if (trackPositions)
        {
            positions.Clear();
        }

        depth = 0;
        tokens.WriteBytes(c, e, g);
        tokens.VisitTokens(this);

        // With logging on, an unmatched formula whose tokens are exhausted and whose depth is not
        // -1, meaning not exactly one value left, is logged. ReadBlock returns false either way.
        if (matched == false && ExceptionFormatter.ShouldLog() == true && tokens.HasMoreTokens() == false)
        {
            if (depth != -1)
            {
                ExceptionFormatter.LogMessage(StringTable.Get(-301439317));
            }
        }

        return false;
    }

    internal abstract PtgTokenReader CloneReader();
    protected abstract bool MatchCell(int p0);
    protected abstract bool MatchSheet(int p0);
    protected abstract bool MatchName(string p0);

    public bool OnFunc()
    {
        int i = tokens.ReadUInt16Token();
        FormulaValue j = FormulaValue.ForIndex(i);
        if (j == null)
        {
            ExceptionFormatter.LogMessage(StringTable.Get(-301439262));
            return true;
        }

        // Without checkTopLevel a hit counts at once. With it, the arguments are consumed first,
        // and the hit counts only if no tokens follow, depth is 0 and nothing is tracked. That
        // means the call's arguments were the only values and this call is the whole formula.
        if (MatchCell(i))
        {
            if (!checkTopLevel)
            {
                matched = true;
                return true;
            }

            int len = j.GetInfo().ArgumentCount();
            if (len > 0)
            {
                if (ConsumeArguments(len))
                {
                    return true;
                }
            }

            if (!tokens.HasMoreTokens() && depth == 0 && !(trackPositions && positions.Count() > 0))
            {
                matched = true;
                return true;
            }
        }
        else
        {
            int len = j.GetInfo().ArgumentCount();
            if (len > 0)
            {
                if (ConsumeArguments(len))
                {
                    return true;
                }
            }
        }

        // No top-level hit: the call's result is pushed as one plain value.
        depth--;
        return false;
    }

    public bool OnFuncVar()
    {
        FormulaTokenReader a = tokens;
        // The function index is read two bytes past the token start without advancing the reader.
        int i = System.BitConverter.ToUInt16(a.GetBuffer(), a.GetTokenPos() + 2);

        // Ordinary handling applies when MatchSheet fails, or when the index is 255 without
        // position tracking, since && binds before ||.
        if (!trackPositions && i == 255 || !MatchSheet(i))
        {
            i = a.ReadTokenCount();
            a.OnFuncVar();
            if (i > 0)
            {
                if (ConsumeArguments(i))
                {
                    return true;
                }
            }

            depth--;
            return false;
        }

        if (i != 255)
        {
            if (!checkTopLevel)
            {
                matched = true;
                return true;
            }

            i = a.ReadTokenCount();
            if (i > 0)
            {
                if (ConsumeArguments(i))
                {
                    return true;
                }
            }

            a.OnFuncVar();
            if (!tokens.HasMoreTokens() && depth == 0 && !(trackPositions && positions.Count() > 0))
            {
                matched = true;
                return true;
            }

            depth--;
            return false;
        }

        // Index 255 with tracking: every argument but the first is consumed, and a plain first
        // argument (depth < 0) simply becomes the call's result.
        i = a.ReadTokenCount();
        if (i > 1)
        {
            if (ConsumeArguments(i - 1))
            {
                return true;
            }
        }

        a.OnFuncVar();
        if (depth < 0)
        {
            return false;
        }

        // Otherwise the first argument is the tracked name on top of positions. It is popped, and
        // its slot becomes a plain result merged with any saved count beneath. If other tracked
        // entries remain, a top-level check fails at once.
        i = positions.Pop();
        if (positions.Count() > 0)
        {
            int j = positions.Peek();
            if (j < 0)
            {
                positions.Pop();
                depth = j - 1;
            }
            else
            {
                depth = -1;
            }

            if (checkTopLevel)
            {
                return false;
            }

            j = a.GetTokenPos();
            a.SetTokenPos(i);
            i = j;
        }
        else
        {
            depth = -1;
            if (checkTopLevel && a.HasMoreTokens())
            {
                return false;
            }

            int j2 = a.GetTokenPos();
            a.SetTokenPos(i);
            i = j2;
        }

        // The reader has jumped to that name token. For the first three codes the name is looked
        // up by index in the workbook names, for the other three through ReadCellRefTarget; a
        // MatchName hit ends the walk, otherwise the saved position is restored.
        switch (a.PeekToken())
        {
            case 35:
            case 67:
            case 99:
                a.AdvanceToken();
                if (MatchName(workbook.Worksheets.Names[a.ReadIndex()].Text))
                {
                    matched = true;
                    return true;
                }

                break;
            case 57:
            case 89:
            case 121:
                if (MatchName(a.ReadCellRefTarget(workbook).text))
                {
                    matched = true;
                    return true;
                }

                break;
        }

        a.SetTokenPos(i);
        return false;
    }

    public bool OnName()
    {
        FormulaTokenReader a = tokens;

        // With GetResolveNames set, the token is skipped and counted as a plain value.
        if (a.GetResolveNames())
        {
            a.SkipExpRef();
            depth--;
            return false;
        }

        if (!followNames)
        {
            a.AdvanceTokenBy(5);
        }
        else
        {
            a.AdvanceToken();
            if (CheckName(a.ReadIndex()))
            {
                return true;
            }
        }

        // With tracking, the name is kept as the position of its token start, GetTokenPos() - 5,
        // after any plain values on top are saved as a negative entry. Example: depth -2 followed
        // by a name at 40 gives positions [-2, 40] and depth 0.
        if (trackPositions)
        {
            if (depth < 0)
            {
                positions.Push(depth);
                depth = 0;
            }

            positions.Push(a.GetTokenPos() - 5);
        }
        else
        {
            depth--;
        }

        return false;
    }

    public bool OnNameX()
    {
        FormulaTokenReader a = tokens;
        if (a.GetResolveNames())
        {
            a.SkipTableRef();
            depth--;
            return false;
        }

        a.AdvanceToken();

        Aspose.Cells.WorksheetCollection f = workbook.Worksheets;
        int sheetIndex = f.GetExternSheets().GetLinkIndex(a.ReadUInt16());
        // Links that are out of range or IsExternal are skipped as plain values, and names are
        // followed only through IsInternal links.
        if (sheetIndex >= f.GetExternalLinks().Count)
        {
            depth--;
            a.AdvanceTokenBy(4);
            return false;
        }

        ExternalLink w = f.GetExternalLinks()[sheetIndex];
        if (w.IsExternal())
        {
            depth--;
            a.AdvanceTokenBy(4);
            return false;
        }

        if (!followNames ||
            !w.IsInternal())
        {
            a.AdvanceTokenBy(4);
        }
        else
        {
            if (CheckName(a.ReadIndex()))
            {
                return true;
            }
        }

        if (trackPositions)
        {
            if (depth < 0)
            {
                positions.Push(depth);
                depth = 0;
            }

            // Same tracking as OnName, stepping back over this token's seven positions.
            positions.Push(a.GetTokenPos() - 7);
        }
        else
        {
            depth--;
        }

        return false;
    }

    public bool OnExp()
    {
        return true;
    }

    public bool OnTbl()
    {
        return true;
    }

    public bool OnAdd()
    {
        return PopOperands();
    }

    public bool OnSub()
    {
        return PopOperands();
    }

    public bool OnMul()
    {
        return PopOperands();
    }

    public bool OnDiv()
    {
        return PopOperands();
    }

    public bool OnPower()
    {
        return PopOperands();
    }

    public bool OnConcat()
    {
        return PopOperands();
    }

    public bool OnLessThan()
    {
        return PopOperands();
    }

    public bool OnLessEqual()
    {
        return PopOperands();
    }

    public bool OnEqual()
    {
        return PopOperands();
    }

    public bool OnGreaterEqual()
    {
        return PopOperands();
    }

    public bool OnGreaterThan()
    {
        return PopOperands();
    }

    public bool OnNotEqual()
    {
        return PopOperands();
    }

    public bool OnIntersect()
    {
        return PopOperands();
    }

    public bool OnUnion()
    {
        return PopOperands();
    }

    public bool OnRange()
    {
        return PopOperands();
    }

    public bool OnParen()
    {
        return PopOperand();
    }

    public bool OnUnaryMinus()
    {
        return PopOperand();
    }

    public bool OnUnaryPlus()
    {
        return PopOperand();
    }

    public bool OnPercent()
    {
        return PopOperand();
    }

    /// <summary>
    /// Operand tokens push one plain value by lowering depth before the reader steps past them;
    /// OnAttr and the OnMem handlers step past without changing depth.
    /// </summary>
    public bool OnMissingArg()
    {
        depth--;
        tokens.OnMissingArg();
        return false;
    }

    public bool OnStr()
    {
        depth--;
        tokens.OnStr();
        return false;
    }

    public bool OnExtended()
    {
        depth--;
        tokens.OnExtended();
        return false;
    }

    public bool OnAttr()
    {
        tokens.OnAttr();
        return false;
    }

    public bool OnErr()
    {
        depth--;
        tokens.OnErr();
        return false;
    }

    public bool OnBool()
    {
        depth--;
        tokens.OnBool();
        return false;
    }

    public bool OnInt()
    {
        depth--;
        tokens.OnInt();
        return false;
    }

    public bool OnNum()
    {
        depth--;
        tokens.OnNum();
        return false;
    }

    public bool OnArray()
    {
        depth--;
        tokens.OnArray();
        return false;
    }

    public bool OnRef()
    {
        depth--;
        tokens.OnRef();
        return false;
    }

    public bool OnArea()
    {
        depth--;
        tokens.OnArea();
        return false;
    }

    public bool OnRefN()
    {
        depth--;
        tokens.OnRefN();
        return false;
    }

    public bool OnAreaN()
    {
        depth--;
        tokens.OnAreaN();
        return false;
    }

    public bool On3dRef()
    {
        depth--;
        tokens.On3dRef();
        return false;
    }

    public bool OnArea3d()
    {
        depth--;
        tokens.OnArea3d();
        return false;
    }

    public bool OnRefErr()
    {
        depth--;
        tokens.OnRefErr();
        return false;
    }

    public bool OnAreaErr()
    {
        depth--;
        tokens.OnAreaErr();
        return false;
    }

    public bool OnRefErr3d()
    {
        depth--;
        tokens.OnRefErr3d();
        return false;
    }

    public bool OnAreaErr3d()
    {
        depth--;
        tokens.OnAreaErr3d();
        return false;
    }

    public virtual bool OnMemAreaN()
    {
        tokens.OnMemAreaN();
        return false;
    }

    public virtual bool OnMemNoMemN()
    {
        tokens.OnMemNoMemN();
        return false;
    }

    public virtual bool OnMemArea()
    {
        tokens.OnMemArea();
        return false;
    }

    public virtual bool OnMemErr()
    {
        tokens.OnMemErr();
        return false;
    }

    public virtual bool OnMemNoMem()
    {
        tokens.OnMemNoMem();
        return false;
    }

    public virtual bool OnMemFunc()
    {
        tokens.OnMemFunc();
        return false;
    }

    public virtual bool ReportUnsupported()
    {
        ExceptionFormatter.LogMessage(StringTable.Get(-301439439));
        return true;
    }

    /// <summary>
    /// Binary operator: two operands in, one out. Untracked, it needs depth &lt;= -2 and adds one.
    /// Tracked, any tracked-name operands are popped, the result becomes plain, and a saved count
    /// below merges into depth. Example: positions [-2, 40] with depth -1 pops 40 then -2, giving
    /// depth -3; with depth 0 it pops 40 and -2, giving depth -2.
    /// </summary>
    private bool PopOperands()
    {
        tokens.AdvanceToken();
        if (!trackPositions)
        {
            if (depth > -2)
            {
                ExceptionFormatter.LogMessage(StringTable.Get(-301439365));
                return true;
            }

            depth++;
            return false;
        }

        if (depth < -1)
        {
            depth++;
            return false;
        }

        IndexList st = positions;
        int pos;
        if (depth == -1)
        {
            if (st.Count() < 1)
            {
                ExceptionFormatter.LogMessage(StringTable.Get(-301439365));
                return true;
            }

            st.Pop();
            if (st.Count() == 0)
            {
                return false;
            }

            pos = st.Peek();
            if (pos < 0)
            {
                st.Pop();
                depth = pos - 1;
            }

            return false;
        }

        if (st.Count() < 2)
        {
            ExceptionFormatter.LogMessage(StringTable.Get(-301439365));
            return true;
        }

        st.Pop();
        pos = st.Pop();
        if (pos < 0)
        {
            depth = pos;
            return false;
        }

        if (st.Count() == 0)
        {
            depth = -1;
            return false;
        }

        pos = st.Peek();
        if (pos < 0)
        {
            st.Pop();
            depth = pos - 1;
        }
        else
        {
            depth = -1;
        }

        return false;
    }

    /// <summary>
    /// Unary operator: one operand in, one out. It changes state only when the top is a tracked
    /// name (depth &gt;= 0); that entry is popped and replaced by a plain value, merged with any
    /// saved count beneath.
    /// </summary>
    private bool PopOperand()
    {
        tokens.AdvanceToken();
        if (!trackPositions)
        {
            if (depth > -1)
            {
                ExceptionFormatter.LogMessage(StringTable.Get(-301439365));
                return true;
            }

            return false;
        }

        if (depth < 0)
        {
            return false;
        }

        IndexList st = positions;
        if (st.Count() < 1)
        {
            ExceptionFormatter.LogMessage(StringTable.Get(-301439365));
            return true;
        }

        st.Pop();
        if (st.Count() == 0)
        {
            depth = -1;
            return false;
        }

        int pos = st.Peek();
        if (pos < 0)
        {
            st.Pop();
            depth = pos - 1;
        }
        else
        {
            depth = -1;
        }

        return false;
    }

    /// <summary>
    /// Takes c arguments off the stack model and leaves depth at the remaining plain count for the
    /// caller to push the result. Plain values on top go first, then tracked names and saved counts
    /// are popped until c is met; running out logs and returns true. Example: depth -1, positions
    /// [-2, 40, 60] and c = 4 pops 60 (c = 2), then 40 (c = 1), then -2 covers the rest and depth
    /// is -1.
    /// </summary>
    private bool ConsumeArguments(int c)
    {
        int e = -depth;
        if (e >= c)
        {
            depth = c - e;
            return false;
        }

        IndexList g;
        if (!(trackPositions && positions.Count() > 0))
        {
            ExceptionFormatter.LogMessage(StringTable.Get(-301439413));
            return true;
        }

        g = positions;
        g.Pop();
        c -= (e + 1);
        while (true)
        {
            if (g.Count() < 1)
            {
                if (c == 0)
                {
                    depth = 0;
                    return false;
                }

                ExceptionFormatter.LogMessage(StringTable.Get(-301439413));
                return true;
            }

            e = g.Pop();
            if (e < 0)
            {
                if (-e >= c)
                {
                    depth = c + e;
                    return false;
                }

                if (g.Count() < 1)
                {
                    ExceptionFormatter.LogMessage(StringTable.Get(-301439413));
                    return true;
                }

                g.Pop();
                c += (e - 1);
            }
            else
            {
                if (c == 0)
                {
                    g.Push(e);
                    depth = 0;
                    return false;
                }

                c--;
            }
        }
    }

    /// <summary>
    /// As SetBit is paired below, GetBit marks a name already examined and IsBitSet marks one whose
    /// definition matched. A known match counts again under the same top-level rule as OnFunc.
    /// </summary>
    private bool CheckName(int c)
    {
        if (visitedNames.GetBit(c))
        {
            if (visitedNames.IsBitSet(c))
            {
                if (!checkTopLevel || !tokens.HasMoreTokens() && depth == 0 && !(trackPositions && positions.Count() > 0))
                {
                    matched = true;
                    return true;
                }
            }

            return false;
        }

        visitedNames.SetBit(c, false);
        Aspose.Cells.Name n = workbook.Worksheets.NameList[c];

        if (n.Record.data == null)
        {
            return false;
        }

        // The definition is read by a fresh subclass reader in Evaluate mode; only a hit there
        // marks the name matched and can count here.
        PtgTokenReader a = CloneReader();
        a.SetAction(ActionKind.Evaluate);
        a.ReadBlock(n.Record.data, 0, -1);
        if (!a.IsMatched())
        {
            return false;
        }

        visitedNames.SetBit(c, true);
        if (!checkTopLevel || !tokens.HasMoreTokens() && depth == 0 && !(trackPositions && positions.Count() > 0))
        {
            matched = true;
            return true;
        }

        return false;
    }
}
