/*
 * Runs one full parse of a script and turns its parsed nodes into output. Execute may first run a
 * nested pass over a stream from the host's opener, then parses, runs the main loop, Prepare and
 * CompleteRun, and can start a child parser. IsNested changes behavior throughout: nested runs
 * skip the stream pass, usage report and flush, and rethrow errors instead of finishing output.
 * DispatchOpcode turns tokens into nodes in Context.Children, and ProcessNode applies section
 * nodes by opening or closing the scanner's named writers.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal partial class ScriptParser : PathVisitorBase
{
    // ********************************** Methods **********************************

    private void RunFromStream()
    {
        if (GetHost().ctiv().aiwo() == null)
        {
            return;
        }

        // The using block disposes the stream even when the inner Execute throws; a null stream
        // leaves the scanner untouched.
        using (Stream stream = GetHost().ctiv().aiwo().OpenStream(null))
        {
            if (stream == null)
                return;

            SetNested(true);
            // All five settings are captured before any is changed, because the finally block
            // restores them after the inner run redirects input, sink and output path.
            piw savedState = GetScanner().dnbj;
            PrintMode printMode = GetScanner().dnbi;
            StringPair source = GetScanner().dnin();
            bool savedFlag = GetScanner().dnkj();
            OutputKind sinkKind = GetScanner().GetSinkKind();
            GetScanner().dnbj = (piw)2;
            GetScanner().dnio(new StreamSourceProvider(stream));
            GetScanner().dnkk(false);
            GetScanner().SetSink((OutputKind)0);
            GetScanner().SetOutputPath(string.Format(StringTable5.Lookup(-843622001),
                GetHost().ctiv().aiwo().FileStem(),
                StringTable5.Lookup(-843621971)));
            try
            {
                Execute();
                return;
            }
            finally
            {
                GetScanner().SetSink(sinkKind);
                GetScanner().dnio(source);
                // The saved state comes back only when the host reports 4; any other host value
                // replaces it, so a host value of 1 leaves the scanner in state 1.
                GetScanner().dnbj = GetHost().ctjc() == (piw)4 ? savedState : GetHost().ctjc();
                GetScanner().dnbi = printMode;
                GetScanner().dnkk(savedFlag);
                SetNested(false);
            }
        }
    }

    public virtual LoadedResult Execute()
    {
        try
        {
            try
            {
                // Runs only at top level, with ctjt() false and a DefaultStreamOpener;
                // RunFromStream sets nested mode, so its inner Execute cannot start this pass
                // again.
                if (!IsNested() && !GetHost().ctjt() && GetHost().ctiv().aiwo() != null
                    && GetHost().ctiv().aiwo() is DefaultStreamOpener)
                {
                    RunFromStream();
                }

                GetScanner().dnku();
                if (GetScanner().dnin() != null)
                {
                    ParseFromPath();
                }
                else
                {
                    ParseFromStream();
                }

                GetScanner().outputState = default(LoadedResult);
                RunMainLoop();
                Prepare();
                CompleteRun(true);
                // The child parser from CreateChild runs a full Execute only when atkg is set and
                // this run is top level.
                if (atkg && !IsNested())
                {
                    CreateChild().Execute();
                }

                if (!GetHost().ctjk() || !atkg)
                {
                    if (!IsNested())
                    {
                        ReportUsage();
                    }
                }
            }
            catch (lzq ex)
            {
                // This catch sits inside the outer try, so a nested rethrow reaches the outer
                // catch, which checks IsNested again and rethrows once more.
                if (IsNested())
                    throw;
                GetScanner().FinishEmit(this, true);
                CompleteRun(ex.cwfg());
            }
        }
        catch (Exception ex)
        {
            if (IsNested())
                throw;
            // At top level this returns the current output state without FinishEmit or
            // CompleteRun; the finally block still flushes.
            if (ex is ParseException5)
                return GetScanner().outputState;
            GetScanner().FinishEmit(this, true);
            CompleteRun(true);
            // Other exceptions are rethrown wrapped with the same message, except mcm, which is
            // swallowed so the output state is returned.
            if (!(ex is mcm))
                throw new Exception(ex.Message, ex);
        }
        finally
        {
            if (!GetHost().ctjk() || atkg)
            {
                if (!IsNested())
                {
                    GetHost().ctit().GetWriter().Flush();
                    OutputCapture capture = GetHost().ctit() as OutputCapture;
                    if (capture != null)
                    {
                        capture.FlushLinesToStore();
                    }
                }
            }
        }

        return GetScanner().outputState;
    }

    private void CompleteRun(bool success)
    {
        // Sections 0 to 15 are checked; a section's writer is closed only if its flag exists and
        // is true, and the flags are not reset here.
        for (byte index = 0; index <= 15; index++)
        {
            if (GetScanner().GetWriter().GetNamedFlags().ContainsKey(index) && GetScanner().GetWriter().GetNamedFlags()[index])
            {
                GetScanner().GetWriter().CloseResource(GetScanner().GetWriter().GetNamedWriters()[index]);
            }
        }

        if (GetScanner().CountsStrings() && GetScanner().dnfp() > 0)
        {
            WriteSummary();
        }

        if (GetLinker() != null)
        {
            GetLinker().eglj(success);
        }

        if (!GetScanner().GetWriter().IsCompact())
            return;

        GetScanner().GetWriter().BreakTextLine();
        GetScanner().GetWriter().CloseOutput();
        Emitter3 scanner = GetScanner();
        // The print mode steps down by two and the closing text follows only if the result is 17:
        // mode 19 becomes 17 and continues, mode 20 becomes 18 and returns.
        scanner.dnbi = scanner.dnbi - 2;
        if (GetScanner().dnbi != (PrintMode)17)
            return;

        GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843621956));
        GetScanner().GetSubEmitter().AppendChar('.');
        if (GetHost().ctit() != null)
        {
            GetScanner().GetWriter().BreakLine();
            GetHost().ctit().GetWriter().Flush();
        }
    }

    private void WriteSummary()
    {
        GetScanner().GetWriter().WriteTextLine(' ');
        GetScanner().GetWriter().WriteTextLine(StringTable5.Lookup(-843621793));
        GetScanner().GetWriter().WriteText(string.Format(StringTable5.Lookup(-843621874), string.Empty));
        GetScanner().GetWriter().WriteText('s');
        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621860), string.Empty));
        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621846), string.Empty, string.Empty));
        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621678), string.Empty, string.Empty));
        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621636), GetScanner().GetStringCount(), string.Empty));
        GetScanner().GetWriter().WriteText(string.Format(StringTable5.Lookup(-843621720), string.Empty, GetScanner().GetHelper().dfos()));
        // The plural 's' is added for any count but 1, so 3 gets it and 1 does not; the same rule
        // follows for fwng().
        if (GetScanner().GetHelper().dfos() != 1)
        {
            GetScanner().GetWriter().WriteText('s');
        }

        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621539), string.Empty, 150));
        GetScanner().GetWriter().WriteText(string.Format(StringTable5.Lookup(-843621518), GetExpressionBuilder().fwng()));
        if (GetExpressionBuilder().fwng() != 1)
        {
            GetScanner().GetWriter().WriteText('s');
        }

        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621860), (ushort)307));
        GetScanner().GetWriter().WriteTextLine(string.Format(StringTable5.Lookup(-843621615), new object[]
        {
            GetScanner().dnhz(), depth, GetScanner().dnjb(), string.Empty, GetScanner().GetPeakJournalDepth(),
            5000, 40, 200, string.Empty, 6000
        }));
    }

    private void Prepare()
    {
        // The current token character is written as a byte, and only when it equals 1 does Prepare
        // go past finishing the emit.
        byte opcode = (byte)Token.ggyr;
        Write(opcode);
        // A file is opened only when the writer has no current name; a child from CreateChild
        // inherits a non-empty name and skips this.
        if (string.IsNullOrEmpty(GetScanner().GetWriter().GetCurrentName()))
        {
            GetScanner().OpenFile();
        }

        GetScanner().FinishEmit(this, false);
        if (opcode != 1)
            return;

        if (GetHost().ctjt())
        {
            ClearPending();
            atsv();
            return;
        }

        GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843621399));
    }

    protected virtual void ClearPending()
    {
        GetIndexesByKind().Clear();
    }

    protected virtual void DispatchOpcode()
    {
        char opcode = Token.ggyr;
        byte code;
        switch (opcode)
        {
            case '\0':
                atnp();
                code = (byte)GetStateIndex();
                atng();
                CaptureText();
                Context.Children.Add(new gug(code, GetCurrentSource()));
                return;
            case '\u0001':
                // The token position is saved before atns() and put back after it, so atof starts
                // from the saved position.
                int savedPosition = Token.ggys;
                atns();
                Token.ggys = savedPosition;
                code = ReadOperandCode();
                atof(false, false);
                Context.Children.Add(new fsu(code, Indexes));
                return;
            case '\u0002':
                atnp();
                code = (byte)GetStateIndex();
                Context.Children.Add(new xps(code));
                return;
            case '\u0003':
                atof(false, true);
                Context.Children.Add(new aayh(Indexes));
                return;
            case '\u0004':
                // Only token kind 59 with a character of 0 to 2 becomes a node; anything else is
                // emitted as a literal.
                ParseUntilOutput();
                if (Token.ggyq != (TokenKind3)59 || Token.ggyr > 2)
                {
                    GetScanner().EmitLiteral(Token.ggyt);
                    return;
                }

                // The nested dispatch appends its node at the current count, where it is applied
                // at once with skip false, then disposed and removed; with 3 children it lands at
                // index 3 and the count returns to 3.
                int position = Context.Children.Count;
                DispatchOpcode();
                ProcessNode((ElementBase14)(object)Context.Children[position], false);
                Context.Children[position].Dispose();
                Context.Children.RemoveAt(position);
                return;
            case '\u0005':
                if (Math.Abs(Context.Id) != 102)
                {
                    EmitCloseDocument();
                    return;
                }

                atns();
                // State indexes at or below 0 or above 255 are stored as 0 so the value fits a
                // byte: 300 becomes 0, 7 stays 7.
                Context.SetCellHighWord((ushort)(GetStateIndex() <= 0 || GetStateIndex() > 255 ? 0 : GetStateIndex()));
                Context.Children.Add(new bcn((byte)Context.GetCellHighWord(), ClampSixBit(GetScanner().dngu()), ClampSixBit(GetScanner().dngv())));
                return;
        }

        GetScanner().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843643669));
    }

    protected virtual byte ReadOperandCode()
    {
        int code;
        // Out-of-range indexes map to codes above 15: any negative index gives 17, any above 15
        // gives 16, so -1 gives 17, 20 gives 16 and 3 gives 3.
        if (GetStateIndex() < 0)
        {
            code = 17;
        }
        else if (GetStateIndex() > 15)
        {
            code = 16;
        }
        else
        {
            code = GetStateIndex();
        }

        return (byte)code;
    }

    internal void ApplyHeader(fsu header)
    {
        // Three code lists go out in order: 637 with the region base as action 4, the header's own
        // list as action 16, then 379 as action 4.
        List<int> codes = new List<int>();
        codes.Add(637);
        codes.Add(GetScanner().GetRegionBaseC());
        GetScanner().dnmf(codes, (Action2)4);
        GetScanner().dnmf(header.bozx(), (Action2)16);
        codes = new List<int>();
        codes.Add(379);
        GetScanner().dnmf(codes, (Action2)4);

        int savedId = Context.Id;
        Context.Id = 0;
        Token.ggys = GetScanner().GetCellG();
        atof(false, true);
        ParseStatement();
        // If parsing stops short of the region base, a message is emitted and statements keep
        // being parsed until the token value equals it.
        if (Token.ggyt != GetScanner().GetRegionBaseC())
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843621473));
            GetScanner().dnkx(StringTable5.Lookup(-843621456), true).dnkx(StringTable5.Lookup(-843619202), false);
            GetScanner().EmitStatement();
            do
            {
                ParseStatement();
            }
            while (Token.ggyt != GetScanner().GetRegionBaseC());
        }

        Context.Id = savedId;
        GetScanner().CloseFrame();

        PrintMode savedMode = GetScanner().dnbi;
        byte section = header.fevx();
        bool isOpen;
        // An open section becomes the print mode for the write; otherwise section 17 with mode 19
        // switches the mode to 18 before spacing is appended, and the saved mode is restored at
        // the end.
        if (GetScanner().GetWriter().GetNamedFlags().TryGetValue(section, out isOpen) && isOpen)
        {
            GetScanner().dnbi = (PrintMode)section;
        }
        else
        {
            if (section == 17 && GetScanner().dnbi == (PrintMode)19)
            {
                GetScanner().dnbi = (PrintMode)18;
            }

            GetScanner().GetWriter().AppendWithSpacing(string.Empty);
        }

        StoreSection(section);
        GetScanner().GetWriter().FlushSection();
        // Cleared after the write so the next header starts with an empty list.
        Indexes.Clear();
        GetScanner().dnbi = savedMode;
    }

    protected virtual void StoreSection(int section)
    {
        GetScanner().GetWriter().WriteIntList(Indexes);
    }

    internal virtual void ProcessNode(ElementBase14 node, bool skip)
    {
        NodeKind9 kind = node.fsyo();
        switch (kind)
        {
            case (NodeKind9)0:
            case (NodeKind9)1:
            case (NodeKind9)2:
                // skip affects only section nodes of kinds 0 to 2; kinds 3 and 4 are handled
                // either way.
                if (skip)
                    return;

                CountSource2 source = (CountSource2)(object)node;
                byte section = source.fevx();
                if (source.fsyo() == (NodeKind9)1)
                {
                    ApplyHeader((fsu)(object)source);
                    return;
                }

                bool isOpen;
                if (GetScanner().GetWriter().GetNamedFlags().TryGetValue(section, out isOpen) && isOpen)
                {
                    // An open writer is closed first, so kind 2 leaves the section closed and kind
                    // 0 replaces its writer.
                    GetScanner().GetWriter().CloseResource(GetScanner().GetWriter().GetNamedWriters()[section]);
                }

                if (source.fsyo() == (NodeKind9)2)
                {
                    GetScanner().GetWriter().GetNamedFlags()[section] = false;
                    return;
                }

                if (section >= 16)
                    return;

                SourceFile file = ((gug)(object)source).buth();
                if (string.IsNullOrEmpty(file.GetExtension()))
                {
                    file = new SourceFile(file.GetFullPath() + StringTable5.Lookup(-845114940), true);
                }

                // The archive is asked for an entry under each candidate name; while gugq() is
                // null RotateFile yields the next name, and the loop ends only once an entry has
                // one.
                while (true)
                {
                    ArchiveEntry entry = GetHost().ctiy().__nea3a0a0a01009782b8506884(file.GetFileName());
                    if (entry.gugq() != null)
                    {
                        GetScanner().GetWriter().GetNamedWriters()[section] = GetScanner().GetWriter().OpenWriter(entry.gugq());
                        break;
                    }

                    file = GetScanner().RotateFile(file, StringTable5.Lookup(-843619282), StringTable5.Lookup(-845114940));
                }

                GetScanner().GetWriter().GetNamedFlags()[section] = true;
                return;
            case (NodeKind9)3:
                if (GetLinker() == null)
                    return;
                GetLinker().eglk((aayh)(object)node);
                return;
            case (NodeKind9)4:
                return;
        }

        GetScanner().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843644292));
    }

    private void SyncIndent()
    {
        // Levels at or below 0 or above 255 become 0, and a bcn node is added only when the level
        // differs from the one last recorded.
        byte level = (byte)(GetScanner().dngt() <= 0 || GetScanner().dngt() > 255 ? 0 : GetScanner().dngt());
        if (level == Context.GetCellHighWord())
            return;

        Context.SetCellHighWord(level);
        Context.Children.Add(new bcn(level, ClampSixBit(GetScanner().dngu()), ClampSixBit(GetScanner().dngv())));
    }

    protected virtual void ReportUsage()
    {
        UsageReporter.ReportSize(GetScanner().GetByteCount());
    }

    protected virtual ScriptParser CreateChild()
    {
        // The child shares owner, atke and host, and takes this writer's current name.
        ScriptParser child = new ScriptParser(owner, atke, GetHost());
        child.GetScanner().GetWriter().SetCurrentName(GetScanner().GetWriter().GetCurrentName());
        return child;
    }
}
