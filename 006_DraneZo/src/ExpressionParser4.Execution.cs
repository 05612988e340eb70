/*
 * Drives one run of the parser. Execute writes the header, parses either a frame source or the
 * whole document, runs the state machine, finishes output, resets the channel writers and flushes.
 * When the options' loader is a FileStreamLoader, Execute first re-enters itself through
 * ExecuteWithStream in suppressed mode over that loader's stream, and scanner state is saved and
 * restored around that pass. ParseCommand turns command tokens into child nodes, and ProcessItem
 * acts on those nodes by opening, switching or closing numbered output channels.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal partial class ExpressionParser4 : HookBase
{
    protected override void OnBeginDocument()
    {
        // Stream handling goes ahead only when there is no file name or the character at the frame
        // limit is '&'; in every other case, including a limit already at the frame end, nothing
        // is touched.
        bool skip = GetScanner().GetFileName() != null &&
            (GetScanner().GetFrameLimit() >= GetScanner().GetFrameEnd() ||
             GetScanner().GetCurrentLineData().aonz(GetScanner().GetFrameLimit()) != '&');
        if (skip)
        {
            return;
        }

        Stream stream;
        if (!TryOpenStream(out stream))
        {
            // Execute catches StopSignal and returns the current state, so a stream that cannot be
            // opened ends the run quietly.
            throw new StopSignal();
        }

        evvn(stream);

        // Steps the frame limit past the spaces after the marker, stopping at the frame end.
        while (GetScanner().GetFrameLimit() < GetScanner().GetFrameEnd() &&
               GetScanner().GetCurrentLineData().aonz(GetScanner().GetFrameLimit()) == ' ')
        {
            ScriptDecompiler scanner = GetScanner();
            scanner.SetFrameLimit(scanner.GetFrameLimit() + 1);
        }

        if (GetOptions().auym() != StoreMode.Unspecified)
        {
            GetScanner().Phase = GetOptions().auym();
        }
    }

    private void ExecuteWithStream()
    {
        if (GetOptions().auyf().cavu() == null)
        {
            return;
        }

        using (Stream stream = GetOptions().auyf().cavu().OpenStream(null))
        {
            if (stream == null)
            {
                return;
            }

            // While suppression is on, the nested Execute skips this method, the clone rerun, the
            // summary and the final flush, and it rethrows its errors. Every scanner setting
            // changed below is saved first so that the finally block can restore it.
            SetSuppressed(true);
            StoreMode phase = GetScanner().Phase;
            OutputMode indentation = GetScanner().Indentation;
            TextPair3 frameSource = GetScanner().GetFrameSource();
            bool frameEnabled = GetScanner().IsFrameEnabled();
            DataKind dataContext = GetScanner().GetContext();
            string fileName = GetScanner().GetFileName();

            GetScanner().Phase = StoreMode.Inline;
            GetScanner().SetFrameSource(new StreamTextProvider(stream));
            GetScanner().SetFrameEnabled(false);
            GetScanner().SetContext(DataKind.None);
            GetScanner().SetFileName(string.Format(StringDecoder2.DecodeString(1579560428),
                GetOptions().auyf().cavu().GetShortName(), StringDecoder2.DecodeString(1579560334)));
            try
            {
                Execute();
            }
            finally
            {
                GetScanner().SetContext(dataContext);
                GetScanner().SetFrameSource(frameSource);
                GetScanner().SetFileName(fileName);
                // As in OnBeginDocument, an explicitly configured phase wins over the saved one.
                // SetSuppressed(false) comes last, so an exception leaving the nested run reaches
                // the outer Execute unsuppressed and is handled there.
                GetScanner().Phase = GetOptions().auym() == StoreMode.Unspecified ? phase : GetOptions().auym();
                GetScanner().Indentation = indentation;
                GetScanner().SetFrameEnabled(frameEnabled);
                SetSuppressed(false);
            }
        }
    }

    public virtual ExecutionResult Execute()
    {
        Diagnostics3.bkxv(GetOptions().auyg());
        Diagnostics3.bkxv(GetOptions().auyk());
        try
        {
            try
            {
                try
                {
                    // Only a top-level, unsuppressed run starts the stream pass; the nested
                    // Execute it starts sees IsSuppressed() and cannot recurse again.
                    if (!IsSuppressed() && !GetOptions().auzf() && GetOptions().auyf().cavu() != null &&
                        GetOptions().auyf().cavu() is FileStreamLoader)
                    {
                        ExecuteWithStream();
                    }

                    GetScanner().WriteHeader();
                    if (GetScanner().GetFrameSource() != null)
                    {
                        ProcessDirective();
                    }
                    else
                    {
                        ProcessDocument();
                    }

                    // State is set to Success before the state machine runs; a later StopSignal
                    // therefore returns Success unless something after this line changes it.
                    GetScanner().State = ExecutionResult.Success;
                    RunStateMachine();
                    PrepareOutput();
                    ResetTables(true);

                    // With ignoreCase set, a fresh parser that shares the scope, context and
                    // options repeats the run.
                    if (ignoreCase && !IsSuppressed())
                    {
                        CloneForNested().Execute();
                    }

                    // In an unsuppressed run with auyw() false, both the summary and the flush
                    // happen. With auyw() true, the summary needs ignoreCase false and the flush
                    // needs it true, so exactly one of them happens.
                    if ((!GetOptions().auyw() || !ignoreCase) && !IsSuppressed())
                    {
                        PrintSummary();
                    }
                }
                catch (ProcessAbortException abort)
                {
                    // In the nested run, the abort is rethrown and also passes through the catch
                    // below unchanged. It reaches the outer run's handlers once ExecuteWithStream
                    // has restored state.
                    if (IsSuppressed())
                    {
                        throw;
                    }

                    GetScanner().FinishAll(this, true);
                    // A recoverable abort resets with complete false; any other abort resets with
                    // true.
                    ResetTables(!abort.IsRecoverable());
                }
            }
            catch (Exception ex)
            {
                if (IsSuppressed())
                {
                    throw;
                }

                // Nothing is finished or reset on StopSignal; only the finally block runs.
                if (ex is StopSignal)
                {
                    return GetScanner().State;
                }

                GetScanner().FinishAll(this, true);
                ResetTables(true);
                // After cleanup, ExpectedError is swallowed and the current state is returned; any
                // other exception is rethrown wrapped, with the original as its inner exception.
                if (!(ex is ExpectedError))
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }
        finally
        {
            if ((!GetOptions().auyw() || ignoreCase) && !IsSuppressed())
            {
                GetOptions().auyd().GetWriter().Flush();
                FlushableWriter flushable = GetOptions().auyd() as FlushableWriter;
                if (flushable != null)
                {
                    flushable.FlushToFile();
                }
            }
        }

        return GetScanner().State;
    }

    /// <summary>
    /// Passes each open channel writer (channels 0–15) to cgvj and, when ddbk() holds, writes
    /// statistics. It then lets the binder reset with the complete flag. When cgxs() is true, it
    /// runs cgvu and cgxw and moves Indentation back by two enum steps. The open flags in cgvf are
    /// left unchanged.
    /// </summary>
    private void ResetTables(bool complete)
    {
        // A byte counter is enough because the loop stops after 15; ProcessItem only opens writers
        // for channels below 16.
        for (byte channel = 0; channel <= 15; channel++)
        {
            bool open = GetScanner().GetWriter().cgvf().ContainsKey(channel) && GetScanner().GetWriter().cgvf()[channel];
            if (open)
            {
                GetScanner().GetWriter().cgvj(GetScanner().GetWriter().cgve()[channel]);
            }
        }

        if (GetScanner().ddbk() && GetScanner().GetCounterSlot32() > 0)
        {
            WriteHeaderInfo();
        }

        if (GetBinder() != null)
        {
            GetBinder().eryl(complete);
        }

        if (!GetScanner().GetWriter().cgxs())
        {
            return;
        }

        GetScanner().GetWriter().cgvu();
        GetScanner().GetWriter().cgxw();
        ScriptDecompiler scanner = GetScanner();
        scanner.Indentation = scanner.Indentation - 2;
        // The closing text and the flush below happen only when Indentation lands on Console after
        // the step back.
        if (GetScanner().Indentation != OutputMode.Console)
        {
            return;
        }

        GetScanner().GetWriter().cgwb(StringDecoder2.DecodeString(1579560345));
        GetScanner().OpenWriter().cgvy('.');
        if (GetOptions().auyd() != null)
        {
            GetScanner().GetWriter().cgvr();
            GetOptions().auyd().GetWriter().Flush();
        }
    }

    /// <summary>
    /// Called from ResetTables only when counter slot 32 is positive; it writes each statistic
    /// through a decoded format string.
    /// </summary>
    private void WriteHeaderInfo()
    {
        GetScanner().GetWriter().cgvt(' ');
        GetScanner().GetWriter().cgvt(StringDecoder2.DecodeString(1579560380));
        GetScanner().GetWriter().cgvs(string.Format(StringDecoder2.DecodeString(1579560047), string.Empty));
        GetScanner().GetWriter().cgvs('s');
        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579560057), string.Empty));
        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579559947), string.Empty, string.Empty));
        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579559971), string.Empty, string.Empty));
        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579560153), GetScanner().GetStringsAdded(), string.Empty));
        GetScanner().GetWriter().cgvs(string.Format(StringDecoder2.DecodeString(1579560069), string.Empty, GetScanner().GetFormatter().grho()));
        // The 's' suffix follows a count only when it differs from 1, so 1 stays singular while 0
        // and 2 get it.
        if (GetScanner().GetFormatter().grho() != 1)
        {
            GetScanner().GetWriter().cgvs('s');
        }

        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579560126), string.Empty, 150));
        GetScanner().GetWriter().cgvs(string.Format(StringDecoder2.DecodeString(1579560771), GetTokenizer().boqb()));
        if (GetTokenizer().boqb() != 1)
        {
            GetScanner().GetWriter().cgvs('s');
        }

        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579560057), (ushort)307));
        GetScanner().GetWriter().cgvt(string.Format(StringDecoder2.DecodeString(1579560802), new object[]
        {
            GetScanner().GetMaxDepth(), maxStackDepth, GetScanner().GetMarkerValue(), string.Empty,
            GetScanner().ddfv(), 5000, 40, 200, string.Empty, 6000
        }));
    }

    private void PrepareOutput()
    {
        // The state's fpgt character is narrowed to a byte and used as a mode; only mode 1 goes on
        // to clear operands or to write the closing text.
        byte mode = (byte)currentState.fpgt;
        __n987494ef8e268247acde20db(mode);
        if (string.IsNullOrEmpty(GetScanner().GetWriter().cgvb()))
        {
            GetScanner().WriteHeaderBlock();
        }

        GetScanner().FinishAll(this, false);
        if (mode != 1)
        {
            return;
        }

        if (GetOptions().auzf())
        {
            ClearOperands();
            evvm();
        }
        else
        {
            GetScanner().GetWriter().cgwb(StringDecoder2.DecodeString(1579560906));
        }
    }

    protected virtual void ClearOperands()
    {
        GetGroupMap().Clear();
    }

    /// <summary>
    /// Builds a child node for the command selected by currentState.fpgt (0–5); any other value is
    /// reported through WriteCallStatement.
    /// </summary>
    protected virtual void ParseCommand()
    {
        byte channel;
        switch (currentState.fpgt)
        {
            case '\0':
                evqg();
                // The depth is cast straight to a byte, so it wraps: 300 becomes 44 and -1 becomes
                // 255. ReadByteValue is the clamping variant.
                channel = (byte)GetDepth();
                evpx();
                CaptureRawText();
                currentNode.Children.Add(new AssignmentNode2(channel, GetCurrentFile()));
                return;
            case '\u0001':
                // fpgu is saved and restored around evqj so that evqj's change to it does not
                // persist.
                int position = currentState.fpgu;
                evqj();
                currentState.fpgu = position;
                channel = ReadByteValue();
                evqw(false, false);
                currentNode.Children.Add(new IntListNode(channel, pendingIds));
                return;
            case '\u0002':
                evqg();
                channel = (byte)GetDepth();
                currentNode.Children.Add(new StyleClone(channel));
                return;
            case '\u0003':
                evqw(false, true);
                currentNode.Children.Add(new ListSnapshot(pendingIds));
                return;
            case '\u0004':
                ScanLoop();
                // Only keywords with fpgt 0–2 run immediately; any other token's value is pushed
                // back onto the scanner.
                if (currentState.fpgs != TokenKind3.Keyword || currentState.fpgt > 2)
                {
                    GetScanner().PushValue(currentState.fpgv);
                    return;
                }

                // Cases 0–2 each append exactly one child, so index points at that child. It is
                // processed at once, disposed and removed, which leaves the tree as it was.
                int index = currentNode.Children.Count;
                ParseCommand();
                ProcessItem((ResourceHolder4)(object)currentNode.Children[index], false);
                currentNode.Children[index].Dispose();
                currentNode.Children.RemoveAt(index);
                return;
            case '\u0005':
                // Only a depth of 102 or -102 takes the extent path; any other depth emits an
                // identifier sequence.
                if (Math.Abs(currentNode.Depth) != 102)
                {
                    EmitIdentifierSequence();
                    return;
                }

                evqj();
                // Extents outside 1–255 become 0, so 300 and -5 both give 0, while 40 stays 40.
                currentNode.SetExtent((ushort)(GetDepth() <= 0 || GetDepth() > 255 ? 0 : GetDepth()));
                currentNode.Children.Add(new ByteTriple((byte)currentNode.GetExtent(),
                    ClampToByte(GetScanner().GetCounterSlot55()), ClampToByte(GetScanner().GetCounterSlot56())));
                return;
            default:
                GetScanner().WriteCallStatement(StringDecoder2.DecodeString(1579585340));
                return;
        }
    }

    /// <summary>
    /// Maps depth to a channel byte: 0–15 pass through, values above 15 become 16 and negative
    /// values become 17 (for example -1 → 17, 20 → 16, 7 → 7).
    /// </summary>
    protected virtual byte ReadByteValue()
    {
        return (byte)(GetDepth() < 0 ? 17 : GetDepth() > 15 ? 16 : GetDepth());
    }

    /// <summary>
    /// Queues instruction 637 with the top offset, then the item's values as data, then instruction
    /// 379. It reads tokens until the token value is back at the top offset, writing a statement
    /// first if the initial token is off. Finally it applies the pending ids on the item's channel
    /// with Indentation switched for the duration.
    /// </summary>
    internal void WriteCompoundItem(IntListNode item)
    {
        List<int> codes = new List<int>();
        codes.Add(637);
        codes.Add(GetScanner().GetTopOffset());
        GetScanner().QueueItems(codes, ActionCode.Instruction);
        GetScanner().QueueItems(item.GetItems(), ActionCode.Data);
        codes = new List<int>();
        codes.Add(379);
        GetScanner().QueueItems(codes, ActionCode.Instruction);

        // Depth is zeroed and the position is moved to the error offset only for this read; depth
        // is restored and Unwind runs once the offset matches.
        int savedDepth = currentNode.Depth;
        currentNode.Depth = 0;
        currentState.fpgu = GetScanner().GetErrorOffset();
        evqw(false, true);
        ReadToken();
        if (currentState.fpgv != GetScanner().GetTopOffset())
        {
            GetScanner().BeginStatement(StringDecoder2.DecodeString(1579560956));
            GetScanner().AddLine(StringDecoder2.DecodeString(1579560861), true).AddLine(StringDecoder2.DecodeString(1579560543), false);
            GetScanner().FinishStatement();
            do
            {
                ReadToken();
            }
            while (currentState.fpgv != GetScanner().GetTopOffset());
        }

        currentNode.Depth = savedDepth;
        GetScanner().Unwind();

        OutputMode savedMode = GetScanner().Indentation;
        byte channel = item.GetKind2();
        bool open;
        // An open channel becomes the output mode by its number. Otherwise channel 17 on a
        // redirected console switches to buffered, and cgwb receives an empty string.
        if (GetScanner().GetWriter().cgvf().TryGetValue(channel, out open) && open)
        {
            GetScanner().Indentation = (OutputMode)channel;
        }
        else
        {
            if (channel == 17 && GetScanner().Indentation == OutputMode.ConsoleRedirected)
            {
                GetScanner().Indentation = OutputMode.ConsoleBuffered;
            }

            GetScanner().GetWriter().cgwb(string.Empty);
        }

        ApplyPendingIds(channel);
        GetScanner().GetWriter().cgvv();
        // pendingIds is emptied after use, and Indentation goes back to its value from before this
        // item.
        pendingIds.Clear();
        GetScanner().Indentation = savedMode;
    }

    protected virtual void ApplyPendingIds(int channel)
    {
        GetScanner().GetWriter().cgxg(pendingIds);
    }

    /// <summary>
    /// Open, Compound and Close nodes drive output channels and are ignored when skip is true.
    /// Snapshot nodes go to the binder, Triple nodes do nothing, and any other kind is reported.
    /// </summary>
    internal virtual void ProcessItem(ResourceHolder4 item, bool skip)
    {
        switch (item.GetKind())
        {
            case NodeKind10.Open:
            case NodeKind10.Compound:
            case NodeKind10.Close:
                if (skip)
                {
                    return;
                }

                MarkedItem marked = (MarkedItem)(object)item;
                byte channel = marked.GetKind2();
                if (marked.GetKind() == NodeKind10.Compound)
                {
                    WriteCompoundItem((IntListNode)(object)marked);
                    return;
                }

                bool open;
                if (GetScanner().GetWriter().cgvf().TryGetValue(channel, out open) && open)
                {
                    // A writer already open on this channel goes to cgvj first, before the channel
                    // is replaced or marked closed.
                    GetScanner().GetWriter().cgvj(GetScanner().GetWriter().cgve()[channel]);
                }

                if (marked.GetKind() == NodeKind10.Close)
                {
                    // The indexer adds the key when it is missing, so closing a channel that was
                    // never opened still records it as closed.
                    GetScanner().GetWriter().cgvf()[channel] = false;
                    return;
                }

                // Channels 16 and above, meaning ReadByteValue's markers and wrapped depths, are
                // not opened.
                if (channel >= 16)
                {
                    return;
                }

                FilePath path = ((AssignmentNode2)(object)marked).GetExpression();
                if (string.IsNullOrEmpty(path.Extension()))
                {
                    path = new FilePath(path.FullPath() + StringDecoder2.DecodeString(1580285925), true);
                }

                // Each miss lets ResolvePath produce the next candidate path; the loop ends only
                // when a stream is found.
                while (true)
                {
                    StreamEntry entry = GetOptions().auyi().__n8003fc88eb319d50622c99b6(path.FileNameOnly());
                    if (entry.GetStream() != null)
                    {
                        GetScanner().GetWriter().cgve()[channel] = GetScanner().GetWriter().cgvh(entry.GetStream());
                        break;
                    }

                    path = GetScanner().ResolvePath(path, StringDecoder2.DecodeString(1579560463), StringDecoder2.DecodeString(1580285925));
                }

                GetScanner().GetWriter().cgvf()[channel] = true;
                return;
            case NodeKind10.Snapshot:
                if (GetBinder() != null)
                {
                    GetBinder().erym((ListSnapshot)(object)item);
                }
                return;
            case NodeKind10.Triple:
                return;
            default:
                GetScanner().WriteCallStatement(StringDecoder2.DecodeString(1579586850));
                return;
        }
    }

    private void EmitDefinition()
    {
        // Uses the same 1–255 clamp as case 5 of ParseCommand, but reads counter slot 54; an
        // unchanged extent adds nothing, which avoids repeated identical triples.
        byte extent = (byte)(GetScanner().GetCounterSlot54() <= 0 || GetScanner().GetCounterSlot54() > 255 ? 0 : GetScanner().GetCounterSlot54());
        if (extent == currentNode.GetExtent())
        {
            return;
        }

        currentNode.SetExtent(extent);
        currentNode.Children.Add(new ByteTriple(extent,
            ClampToByte(GetScanner().GetCounterSlot55()), ClampToByte(GetScanner().GetCounterSlot56())));
    }

    protected virtual void PrintSummary()
    {
        SizeReporter2.LogSize(GetScanner().GetBytesRead());
    }

    /// <summary>
    /// Builds the parser for the ignoreCase rerun and copies the writer's cgvb value across through
    /// cgvc.
    /// </summary>
    protected virtual ExpressionParser4 CloneForNested()
    {
        ExpressionParser4 nested = new ExpressionParser4(parentScope, context, GetOptions());
        nested.GetScanner().GetWriter().cgvc(GetScanner().GetWriter().cgvb());
        return nested;
    }
}
