/*
 * Runs the per-token dispatch and the character-run state machine for the current frame `evnd`.
 * `NextAction` adds `Math.Abs(evnd.Depth)` to the numeric token kind and switches on the sum. Each
 * case calls a handler, appends a node to `evnd.Children`, or returns `ParseStep.Start` to begin a
 * character run. A run pushes the character on `NodeStack` and loops through `ResolveNextState`,
 * `CompleteGroup`, `ReadEscapedChar` and `MatchTransition`, which share `CurrentChar`,
 * `LookaheadChar`, `NextIndex`, `MarkIndex`, `PendingTrigger`, `evob` and `evoc`. `ProcessPending`
 * and `CloseGroup` gather the children added after `MarkIndex` into an `AlternationGroup`.
 * `ReadNumberLiteral` fills tokenizer pattern slots, and `StartDocument` opens the first frame.
 */
using System;
using System.Collections.Generic;
using ParseStep = PreprocessorBase.ParseStep;

internal partial class ExpressionParser4 : HookBase {
    /// <summary>
    /// Reads brace-delimited words into tokenizer patterns, storing letters at slots 1..length and
    /// a single digit at the slot after the last letter. For "a1b", 'a' sets letter 1, '1' sets
    /// digit 1, and 'b' sets letter 2 with digit 2 = 0. A space then commits a pattern of length 2.
    /// </summary>
    internal void ReadNumberLiteral() {
        // When the tokenizer refuses new patterns, the method returns before consuming the left
        // brace or any word.
        if (!GetTokenizer().CanAddPatterns()) {
            return;
        }
        SelectLanguage();
        ScanLeftBrace();
        byte length = 0;
        // Slot 0 holds the digit that may come before the first letter, so "1a" stores digit 0 =
        // 1.
        GetTokenizer().SetDigit(0, 0);
        bool digitSeen = false;
        bool done = false;
        while (!done) {
            ScanLoop();
            TokenKind3 kind = currentState.Kind;
            if (kind == TokenKind3.Letter || kind == TokenKind3.OtherChar) {
                // A digit that follows another digit (digitSeen) is not stored as a digit; it
                // falls into the letter branch and goes through GetLowerCode like any non-digit.
                if (digitSeen || currentState.Char < '0' || currentState.Char > '9') {
                    // A '.' is stored as a zero letter code, so it skips the lower-code lookup and
                    // the statement that a zero code would otherwise emit.
                    if (currentState.Char == '.') {
                        currentState.Char = '\0';
                    } else {
                        currentState.Char = (char)GetScanner().GetLowerCode(currentState.Char);
                        // A character whose lower code is zero gets a statement emitted through
                        // the scanner, but it is still stored as a letter afterwards.
                        if (currentState.Char == '\0') {
                            GetScanner().BeginStatement(StringDecoder2.GetString(1579600252));
                            GetScanner().AddLine(StringDecoder2.GetString(1579638048), true);
                            GetScanner().FinishStatement();
                        }
                    }
                    // Words are capped at 63 letters; once length reaches 63, further letters and
                    // digits are dropped without notice, but the word is still committed.
                    if (length < 63) {
                        length++;
                        GetTokenizer().SetLetter(length, currentState.Char);
                        GetTokenizer().SetDigit(length, 0);
                        digitSeen = false;
                    }
                } else if (length < 63) {
                    GetTokenizer().SetDigit(length, (byte)(currentState.Char - '0'));
                    digitSeen = true;
                }
            } else if (kind == TokenKind3.Spacer || kind == TokenKind3.RightBrace) {
                if (length > 0) {
                    GetTokenizer().CommitPattern(length);
                }
                if (currentState.Kind == TokenKind3.RightBrace) {
                    done = true;
                } else {
                    // Resets per-word state so that the next word starts again with digit slot 0
                    // cleared.
                    length = 0;
                    GetTokenizer().SetDigit(0, 0);
                    digitSeen = false;
                }
            } else {
                GetScanner().BeginStatement(StringDecoder2.GetString(1579600140)).AppendText(StringDecoder2.GetString(1579638087));
                GetScanner().AddLine(StringDecoder2.GetString(1579638048), true);
                GetScanner().FinishStatement();
            }
        }
        // Runs only after the closing brace; the early return above skips it as well.
        FinishPatterns();
    }
    /// <summary>
    /// Opens the outermost frame: marks the parser started, bumps the scanner counter, pushes a
    /// frame and initialises `evnd` with depth -1, then queues list slot 01 as output. It opens an
    /// Output undo frame and finally expects a left brace.
    /// </summary>
    internal void StartDocument() {
        Started = true;
        ScriptDecompiler scanner = GetScanner();
        scanner.SetCounterValue(scanner.GetCounterValue() + 1);
        PushFrame();
        evnd.Depth = -1;
        evnd.SetValue(-65536000);
        // End is stored negated, as the current line number with its sign flipped.
        evnd.End = -GetScanner().CurrentLine;
        GetScanner().QueueItems(GetScanner().GetListSlot01(), ActionCode.Output);
        GetScanner().BeginUndoFrame(GroupKind.Output);
        ResetParagraph();
        ScanLeftBrace();
    }
    /// <summary>
    /// Picks and runs the action for the current token; most cases return `ParseStep.Done` through
    /// the shared exit below. Cases that yield `ParseStep.Start` fall into the character-run loop
    /// at the end.
    /// </summary>
    protected override ParseStep NextAction() {
        ParseStep step = ParseStep.Done;
        SourceCursor cursor;
        StateNode node;
        // Because Depth enters through Math.Abs, frames at -d and +d dispatch alike; the sign
        // matters only in the explicit Depth > 0 checks. For example, Depth -1 with a kind whose
        // value is 36 gives code 37, so each case label names one depth and kind sum.
        int code = Math.Abs(evnd.Depth) + (int)currentState.Kind;
        switch (code) {
        default:
            break;
        case 113:
        case 114:
        case 170:
            step = ParseStep.Start;
            break;
        case 118:
            // The character code is read as a number, and its value from GetDepth replaces the
            // current character before the run starts.
            ScanCharCode();
            currentState.Char = (char)GetDepth();
            step = ParseStep.Start;
            break;
        case 167:
            // Looks one token ahead. If it is a character of any kind, ImplicitFlag makes the next
            // run start with NextIndex 0, skipping the boundary-label lookahead.
            ScanLoop();
            if (currentState.Kind == TokenKind3.Letter || currentState.Kind == TokenKind3.OtherChar || currentState.Kind == TokenKind3.CharGiven || currentState.Kind == TokenKind3.CharNum) {
                ImplicitFlag = true;
            }
            step = ParseStep.Skip;
            break;
        case 112:
            // At flags exactly 1000 a reference node is added; any other flag value goes through
            // AddRangeEntry, which scales by the flags.
            if (evnd.GetFlags() == 1000) {
                AddCurrentReference();
                step = ParseStep.Done;
            } else {
                AddRangeEntry();
            }
            break;
        case 166:
        case 267:
            AddCurrentReference();
            step = ParseStep.Done;
            break;
        case 1:
        case 11:
        case 102:
        case 203:
        case 213:
        case 268:
            break;
        case 40:
        case 141:
        case 242:
            // Becomes Skip only when CanContinue agrees; the base version always does, after
            // consuming input up to a newline.
            if (CanContinue()) {
                step = ParseStep.Skip;
            }
            break;
        case 15:
            // Returns Stop at once and so bypasses the shared exit, which handles only Skip, Done
            // and Start-or-lower.
            if (TryFinishFlow()) {
                return ParseStep.Stop;
            }
            break;
        case 7:
        case 23:
        case 39:
        case 45:
        case 49:
        case 71:
        case 108:
        case 123:
        case 150:
        case 172:
        case 209:
        case 224:
        case 273:
            EmitIdentifierSequence();
            break;
        case 8:
        case 9:
        case 16:
        case 18:
        case 29:
        case 31:
        case 47:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55:
        case 56:
        case 57:
        case 67:
        case 70:
        case 109:
        case 110:
        case 117:
        case 119:
        case 130:
        case 132:
        case 148:
        case 151:
        case 152:
        case 153:
        case 154:
        case 155:
        case 156:
        case 157:
        case 158:
        case 168:
        case 171:
        case 212:
        case 216:
        case 217:
        case 227:
        case 230:
        case 236:
        case 239:
            EmitOpcodeSequence();
            break;
        case 37:
        case 137:
        case 238:
            // After the scanned rule is appended, depth 1 resets the frame value to its initial
            // value, and depth 102 sets flags to 1000.
            evnd.Children.Add((ResourceBase2)ScanRule(true));
            if (Math.Abs(evnd.Depth) == 1) {
                evnd.SetValue(-65536000);
            } else if (Math.Abs(evnd.Depth) == 102) {
                evnd.SetFlags(1000);
            }
            break;
        case 28:
        case 128:
        case 229:
        case 231:
            EmitByteConstant();
            break;
        case 30:
        case 131:
        case 232:
        case 233:
            EmitRecordOperand();
            break;
        case 2:
        case 103:
            GetScanner().BeginUndoFrame(GroupKind.Simple);
            break;
        case 62:
        case 163:
        case 264:
            GetScanner().BeginUndoFrame(GroupKind.SemiSimple);
            break;
        case 63:
        case 164:
        case 265:
            if (GetScanner().GetCurrentGroup() == GroupKind.SemiSimple) {
                GetScanner().EndScope();
            } else {
                // Outside a SemiSimple group this token is not closed as a scope; WriteHeader runs
                // instead.
                WriteHeader();
            }
            break;
        case 3:
        case 104:
        case 205:
            ProcessToken();
            break;
        case 22:
        case 124:
        case 225:
            // The character is saved first because ScanNormalDimension advances the scanner and
            // can replace currentState. A zero character passes GetDepth unchanged, and any other
            // negates it: GetDepth 5 with character 1 gives -5.
            char chr = currentState.Char;
            ScanNormalDimension();
            HandleNonSpace((chr == 0 ? 1 : -1) * GetDepth());
            break;
        case 32:
        case 133:
        case 234:
            // The code passed is the second code kind minus 100 plus the character's value.
            HandleNonSpace(GetSecondCodeKind() - 100 + currentState.Char);
            break;
        case 21:
        case 122:
        case 223:
            HandleEscape(0);
            break;
        case 44:
            BeginSegment(currentState.Char > '\0');
            break;
        case 4:
        case 12:
        case 13:
        case 17:
        case 24:
        case 27:
        case 34:
        case 36:
        case 46:
        case 48:
        case 65:
        case 66:
        case 69:
            // The current token value is pushed back to the scanner before the segment starts.
            GetScanner().PushValue(currentState.Value);
            BeginSegment(true);
            break;
        case 145:
        case 246:
            AddCharLiteral();
            break;
        case 14:
            ResetParagraph();
            // Only positive-depth frames run the linker after the paragraph reset.
            if (evnd.Depth > 0) {
                GetLinker().Run();
            }
            break;
        case 115:
            // A negative buffer limit triggers WriteHeader before the expression is flushed.
            if (GetScanner().GetBufferLimit() < 0) {
                WriteHeader();
            }
            FlushExpression();
            if (evnd.Depth == 1) {
                GetLinker().Run();
            }
            break;
        case 116:
        case 126:
        case 129:
        case 134:
        case 138:
            HandleDelimiter();
            break;
        case 38:
        case 139:
        case 140:
        case 240:
        case 241:
            ReadTerminator();
            break;
        case 19:
        case 120:
        case 221:
            EmitArguments();
            break;
        case 43:
        case 144:
        case 245:
            AddNumber();
            break;
        case 26:
        case 127:
        case 228:
            HandleClose();
            break;
        case 25:
        case 125:
        case 226:
            UnpackBox();
            break;
        case 146:
            ResolveReference();
            break;
        case 247:
            evnd.Children.Add(new LeadingSpacing(0));
            break;
        case 149:
        case 250:
            HandleOpen();
            break;
        case 147:
            ReplaceGlyphSequence();
            break;
        case 5:
        case 6:
        case 106:
        case 107:
        case 207:
        case 208:
            HandleSpacing();
            break;
        case 35:
        case 136:
        case 237:
            ReportErrorFirst();
            break;
        case 64:
        case 165:
        case 266:
            ReportErrorSecond();
            break;
        case 33:
        case 135:
            // Alignment is initialised only when HasMore reports nothing further.
            if (!HasMore()) {
                InitAlignment();
            }
            break;
        case 235:
            // HasActiveValue has a side effect: at non-positive depth it emits the identifier
            // sequence and the branch is skipped.
            if (HasActiveValue()) {
                if (GetScanner().GetCurrentGroup() == GroupKind.MathShift) {
                    InitAlignment();
                } else {
                    WriteHeader();
                }
            }
            break;
        case 10:
        case 111:
            FinishStatement();
            break;
        case 68:
        case 169:
        case 270:
            ReportErrorThird();
            break;
        case 105:
            CompileExpression();
            break;
        case 251:
            if (HasActiveValue()) {
                if (GetScanner().GetCurrentGroup() == GroupKind.MathShift) {
                    ResetStackTop();
                } else {
                    WriteHeader();
                }
            }
            break;
        case 204:
            node = new StateNode();
            // The node is appended before EmitValue(0) runs, and the token value is pushed back
            // first.
            evnd.Children.Add(node);
            GetScanner().PushValue(currentState.Value);
            EmitValue(0);
            break;
        case 214:
        case 215:
        case 271:
            AppendLiteral(GetScanner().GetMathCode(currentState.Char));
            break;
        case 219:
            ScanCharCode();
            currentState.Char = (char)GetDepth();
            AppendLiteral(GetScanner().GetMathCode(currentState.Char));
            break;
        case 220:
            ScanMathChar();
            AppendLiteral(GetDepth());
            break;
        case 272:
            AppendLiteral(currentState.Char);
            break;
        case 218:
            ScanDelimiter();
            // Integer division by 4096 keeps only the high part: 8196 becomes 2.
            AppendLiteral(GetDepth() / 4096);
            break;
        case 253:
            node = new StateNode((NodeKind13)currentState.Char, NodeMode.Normal);
            evnd.Children.Add(node);
            EmitValue(0);
            break;
        case 254:
            ApplyLastValue();
            break;
        case 269:
            EmitAddressInstruction();
            break;
        case 248:
        case 249:
            EmitSlotInstruction();
            break;
        case 259:
            // Opens a nested frame set up the same way as StartDocument's (depth -1 and the same
            // initial value), and queues list slot 06 only when it is non-null.
            ScanSpec(GroupKind.VCenter, false);
            ResetParagraph();
            PushFrame();
            evnd.Depth = -1;
            evnd.SetValue(-65536000);
            if (GetScanner().GetListSlot06() != null) {
                GetScanner().QueueItems(GetScanner().GetListSlot06(), ActionCode.EveryVBox);
            }
            break;
        case 256:
            evnd.Children.Add(new EncodedValue((byte)currentState.Char));
            break;
        case 258:
            evnd.Children.Add(new RepeatNode2(TextPlacement.Plain, 98));
            break;
        case 257:
            EmitNewBlock();
            break;
        case 210:
        case 211:
            EmitListInstruction();
            break;
        case 255:
            StoreTerminalPair();
            break;
        case 252:
            CompileBranchStatement();
            break;
        case 206:
            if (GetScanner().GetCurrentGroup() == GroupKind.MathShift) {
                CompileCallStatement();
            } else {
                WriteHeader();
            }
            break;
        case 72:
        case 73:
        case 74:
        case 75:
        case 76:
        case 77:
        case 78:
        case 79:
        case 80:
        case 81:
        case 82:
        case 83:
        case 84:
        case 85:
        case 86:
        case 87:
        case 88:
        case 89:
        case 90:
        case 91:
        case 92:
        case 93:
        case 94:
        case 95:
        case 96:
        case 97:
        case 98:
        case 99:
        case 100:
        case 101:
        case 173:
        case 174:
        case 175:
        case 176:
        case 177:
        case 178:
        case 179:
        case 180:
        case 181:
        case 182:
        case 183:
        case 184:
        case 185:
        case 186:
        case 187:
        case 188:
        case 189:
        case 190:
        case 191:
        case 192:
        case 193:
        case 194:
        case 195:
        case 196:
        case 197:
        case 198:
        case 199:
        case 200:
        case 201:
        case 202:
        case 274:
        case 275:
        case 276:
        case 277:
        case 278:
        case 279:
        case 280:
        case 281:
        case 282:
        case 283:
        case 284:
        case 285:
        case 286:
        case 287:
        case 288:
        case 289:
        case 290:
        case 291:
        case 292:
        case 293:
        case 294:
        case 295:
        case 296:
        case 297:
        case 298:
        case 299:
        case 300:
        case 301:
        case 302:
        case 303:
            ApplyPrefixedCommand();
            break;
        case 41:
        case 142:
        case 243:
            ReadToken();
            // The value of the token just read is kept in evoe.
            evoe = currentState.Value;
            break;
        case 42:
        case 143:
        case 244:
            ReadToken();
            GetScanner().BeginScope(currentState.Value);
            break;
        case 61:
        case 162:
        case 263:
            HandleInputStream();
            break;
        case 59:
        case 160:
        case 261:
            HandleMessage();
            break;
        case 58:
        case 159:
        case 260:
            HandleCaseShift();
            break;
        case 20:
        case 121:
        case 222:
            ShowDiagnostics(false);
            break;
        case 60:
        case 161:
        case 262:
            ParseCommand();
            break;
        }
        // Skip and Done end the action here; any other step except Start-or-lower is returned
        // unchanged at the bottom.
        if (step == ParseStep.Skip || step == ParseStep.Done) {
            return step;
        }
        if (step <= ParseStep.Start) {
            // Starts a character run. Flags are updated from the character's spacing code, and
            // RuleId is the scanner string length, which selects the cursor whose boundary
            // character (evns) and marker (evnt) the run uses.
            ApplyCharWidth();
            RuleId = GetScanner().GetStringLength();
            cursor = GetScanner().GetFormatter().GetCursor(RuleId);
            evns = cursor.GetSource().GetBoundaryChar();
            evnt = cursor.GetMarker();
            // A definition is emitted first when a positive-depth frame's extent differs from
            // counter slot 54.
            if (evnd.Depth > 0 && GetScanner().GetCounterSlot54() != evnd.GetExtent()) {
                EmitDefinition();
            }
            CurrentChar = currentState.Char;
            NodeStack.Push(new ResourceWrapper(RuleId, CurrentChar));
            // MarkIndex records the last existing child, so CloseGroup and ProcessPending treat
            // only children added after this point as the run's output.
            MarkIndex = evnd.Children.Count - 1;
            // ImplicitFlag is consumed here, so it affects just one run.
            if (ImplicitFlag) {
                ImplicitFlag = false;
                NextIndex = 0;
            } else {
                NextIndex = cursor.GetSource().GetBoundaryLabel();
            }
            if (NextIndex == 0) {
                step = ParseStep.CheckChar;
            } else {
                // A non-zero boundary label starts in Lookahead. The real character moves to
                // LookaheadChar, and CurrentChar becomes 256, a value above any byte that
                // ProcessPending skips and MatchTransition treats as a leading boundary.
                LookaheadChar = CurrentChar;
                CurrentChar = '\u0100';
                step = ParseStep.Lookahead;
            }
            // The ifs rely on ParseStep ordering: the loop exits only when ResolveNextState
            // returns a step at or below Done, and each other helper hands back the step for the
            // next pass.
            for (; ; ) {
                // Pending groups are closed before dispatch whenever the step is Wrapup or
                // smaller, so a finished group lands before the next character's children.
                if (step <= ParseStep.Wrapup) {
                    ProcessPending(evoc);
                }
                if (step <= ParseStep.CheckChar) {
                    step = ResolveNextState(step, cursor);
                    if (step <= ParseStep.Done) {
                        break;
                    }
                } else if (step <= ParseStep.PopLigature) {
                    step = CompleteGroup(cursor);
                } else if (step <= ParseStep.ReadNext) {
                    step = ReadEscapedChar();
                } else if (step <= ParseStep.LigLoop) {
                    step = MatchTransition(cursor);
                }
            }
        }
        return step;
    }
    /// <summary>
    /// Hook for subclasses. The base version consumes input through the newline and always allows
    /// the Skip step.
    /// </summary>
    protected virtual bool CanContinue() {
        ScanUntilNewline();
        return true;
    }
    /// <summary>
    /// The reference is tested by identity against TextPlacement.Plain. When slot 13 still holds
    /// that instance, the cursor's cached placement is used; otherwise slot 13 is used with the
    /// Option12 numeric code.
    /// </summary>
    private void AddCurrentReference() {
        RepeatNode2 node;
        if (ReferenceEquals(GetScanner().GetRequestSlot13(), TextPlacement.Plain)) {
            TextPlacement placement = EnsureRecord();
            node = new RepeatNode2(placement);
        } else {
            node = new RepeatNode2(GetScanner().GetRequestSlot13(), TokenType.Option12.GetNumericCode());
        }
        evnd.Children.Add(node);
    }
    /// <summary>
    /// Updates frame flags from the character's spacing code. 1000 sets 1000, and 1 to 999 set that
    /// value. Zero or negative leaves the flags unchanged. Above 1000, flags below 1000 are raised
    /// only to 1000: flags 800 with code 1250 give 1000, while flags 1000 with code 1250 give 1250.
    /// </summary>
    private void ApplyCharWidth() {
        LookupValue = GetScanner().GetSpacingCode(currentState.Char);
        if (LookupValue == 1000) {
            evnd.SetFlags(1000);
        } else if (LookupValue < 1000) {
            if (LookupValue > 0) {
                evnd.SetFlags((ushort)LookupValue);
            }
        } else {
            evnd.SetFlags((ushort)(evnd.GetFlags() < 1000 ? 1000 : LookupValue));
        }
    }
    /// <summary>
    /// Moves every child after MarkIndex into a new AlternationGroup tagged with RuleId and
    /// CurrentChar. Each moved child must be a CharCodeNode, or the cast throws.
    /// </summary>
    private void CloseGroup(bool trailing) {
        List<ResourceBase2> removed = evnd.Children.GetRange(MarkIndex + 1, evnd.Children.Count - MarkIndex - 1);
        evnd.Children.RemoveRange(MarkIndex + 1, evnd.Children.Count - MarkIndex - 1);
        List<CharCodeNode> chars = new List<CharCodeNode>();
        foreach (ResourceBase2 item in removed) {
            chars.Add((CharCodeNode)item);
        }
        AlternationGroup group = new AlternationGroup(RuleId, CurrentChar, chars);
        // evob marks a group that began from the boundary state (CurrentChar 256 during a match);
        // it becomes Leading and is cleared so only one group takes it.
        if (evob) {
            group.Quantifier = Quantifier.Leading;
            evob = false;
        }
        // Trailing is added only to the group that closes when the stack has emptied, and evoc is
        // cleared with it.
        if (trailing && NodeStack.Count == 0) {
            group.Quantifier |= Quantifier.Trailing;
            evoc = false;
        }
        evnd.Children.Add(group);
        // Clearing PendingTrigger keeps ProcessPending from closing the same span twice.
        PendingTrigger = false;
    }
    /// <summary>
    /// Closes pending work for the current character; it does nothing while CurrentChar is 256 or
    /// more.
    /// </summary>
    private void ProcessPending(bool trailing) {
        if (CurrentChar >= 256) {
            return;
        }
        // PendingFlag is set when there are children past MarkIndex and the last one's code equals
        // the cursor's start index; the last child is cast to CharCodeNode for this test.
        if (MarkIndex < evnd.Children.Count - 1 && ((CharCodeNode)evnd.Children[evnd.Children.Count - 1]).Code == GetScanner().GetFormatter().GetCursor(RuleId).GetStartIndex()) {
            PendingFlag = true;
        }
        if (PendingTrigger) {
            CloseGroup(trailing);
        }
        if (PendingFlag) {
            PendingFlag = false;
            // The flag is cleared at any depth, but the ContainerObject is only appended in
            // positive-depth frames.
            if (evnd.Depth > 0) {
                evnd.Children.Add(new ContainerObject());
            }
        }
    }
    /// <summary>
    /// Entry checks cascade: Move also performs the Lookahead and CheckChar checks, and Lookahead
    /// also performs CheckChar.
    /// </summary>
    private ParseStep ResolveNextState(ParseStep step, SourceCursor cursor) {
        if (step <= ParseStep.Move) {
            // With nothing left on NodeStack, the run has no character to continue with and
            // returns Skip.
            if (NodeStack.Count == 0) {
                return ParseStep.Skip;
            }
            MarkIndex = evnd.Children.Count - 1;
            CurrentChar = NodeStack.Peek().Code;
        }
        if (step <= ParseStep.Lookahead) {
            // A null top entry sends control to PopLigature instead of adding a child.
            if (NodeStack.Peek() == null) {
                return ParseStep.PopLigature;
            }
        }
        if (step <= ParseStep.CheckChar) {
            // A character outside the source's first..last range is reported as missing, its
            // wrapper is popped and the run ends with Done.
            if (currentState.Char < cursor.GetSource().GetFirstChar() || currentState.Char > cursor.GetSource().GetLastChar()) {
                GetScanner().GetFormatter().ReportMissingChar(RuleId, currentState.Char);
                NodeStack.Pop();
                return ParseStep.Done;
            }
            CurrentState = cursor.GetSource().GetCharInfo(CurrentChar);
            // The same report, pop and Done happen when the character info has no flags.
            if (!CurrentState.HasFlags()) {
                GetScanner().GetFormatter().ReportMissingChar(RuleId, currentState.Char);
                NodeStack.Pop();
                return ParseStep.Done;
            }
            // The top wrapper is appended as a child, but it stays on NodeStack for CompleteGroup
            // to pop.
            evnd.Children.Add(NodeStack.Peek());
        }
        return ParseStep.ReadNext;
    }
    /// <summary>
    /// Pops the top wrapper and appends its inner node, if any. CurrentState is then reloaded for
    /// CurrentChar and the group is marked to close.
    /// </summary>
    private ParseStep CompleteGroup(SourceCursor cursor) {
        ResourceWrapper top = (ResourceWrapper)NodeStack.Pop();
        CharCodeNode inner = top.Inner;
        if (inner != null) {
            evnd.Children.Add(inner);
        }
        CurrentState = cursor.GetSource().GetCharInfo(CurrentChar);
        PendingTrigger = true;
        // An empty stack with an inner node reads the next input character; otherwise the next
        // comparison uses the boundary character evns (empty stack) or the new top's code.
        if (NodeStack.Count == 0 && inner != null) {
            return ParseStep.ReadNext;
        }
        LookaheadChar = (char)(NodeStack.Count == 0 ? evns : NodeStack.Peek().Code);
        return ParseStep.LigLoop;
    }
    /// <summary>
    /// Reads the character after the current run. A character token continues the run through
    /// PushLiteral; anything else ends it.
    /// </summary>
    private ParseStep ReadEscapedChar() {
        ScanNextToken();
        TokenKind3 kind = currentState.Kind;
        if (kind == TokenKind3.Letter || kind == TokenKind3.OtherChar || kind == TokenKind3.CharGiven) {
            return PushLiteral();
        }
        // A non-character token is first skipped past SkipUntilVisible, and the kind is checked
        // again.
        SkipUntilVisible();
        switch (currentState.Kind) {
        case TokenKind3.Letter:
        case TokenKind3.OtherChar:
        case TokenKind3.CharGiven:
            return PushLiteral();
        case TokenKind3.CharNum:
            ScanCharCode();
            currentState.Char = (char)GetDepth();
            return PushLiteral();
        case TokenKind3.NoBoundary:
            // NoBoundary sets evns to 256, which makes MatchTransition stop at the next
            // comparison.
            evns = 256;
            break;
        }
        // The run ends: the boundary character becomes the lookahead and the stack is emptied.
        LookaheadChar = (char)evns;
        NodeStack.Clear();
        return ParseStep.LigLoop;
    }
    /// <summary>
    /// Pushes the new character and makes it the lookahead for the next table comparison.
    /// </summary>
    private ParseStep PushLiteral() {
        ApplyCharWidth();
        LookaheadChar = currentState.Char;
        NodeStack.Push(new ResourceWrapper(RuleId, LookaheadChar));
        // A character equal to the cursor marker evnt becomes 256 as lookahead, which stops
        // matching in MatchTransition.
        if (LookaheadChar == evnt) {
            LookaheadChar = '\u0100';
        }
        return ParseStep.LigLoop;
    }
    /// <summary>
    /// Walks the cursor source's four-byte entries for CurrentState against LookaheadChar. On a
    /// match it either appends spacing or rewrites CurrentChar, LookaheadChar and NodeStack, and
    /// the step it returns tells the caller's loop what to do next.
    /// </summary>
    private ParseStep MatchTransition(SourceCursor cursor) {
        // Matching is skipped entirely when options suppress it or the cursor is enabled.
        if (GetOptions().IsSuppressed() || cursor.IsEnabled()) {
            return ParseStep.Wrapup;
        }
        ParseStep step = ParseStep.LigLoop;
        PackedFlags2 entry = null;
        ResourceWrapper wrapper;
        for (; ; ) {
            if (step == ParseStep.LigLoop) {
                // Only characters whose info mode is LigTag have a table to search, and a
                // lookahead of 256 never matches.
                if (CurrentState.GetMode() != TagKind2.LigTag || LookaheadChar == 256) {
                    return ParseStep.Wrapup;
                }
                NextIndex = CurrentState.GetExtra();
                entry = cursor.GetSource().GetEntry((ushort)NextIndex);
                // A first byte above 128 in the starting entry redirects to the index built from
                // bytes three and four: third 1 and fourth 4 give 260.
                if (entry.GetFirstByte() <= 128) {
                    step = ParseStep.LigCompare;
                    continue;
                }
                NextIndex = (ushort)(256 * entry.GetThirdByte() + entry.GetFourthByte());
            }
            if (step <= ParseStep.LigEntry) {
                entry = cursor.GetSource().GetEntry((ushort)NextIndex);
            }
            if (step <= ParseStep.LigCompare) {
                // A match needs byte two equal to the lookahead and byte one no greater than 128.
                if (entry.GetSecondByte() == LookaheadChar && !(entry.GetFirstByte() > 128)) {
                    // A third byte of 128 or more means spacing rather than a substitution:
                    // pending groups close, a LeadingSpacing with the source's kern is added, and
                    // the run restarts from the stack top through Move.
                    if (entry.GetThirdByte() >= 128) {
                        ProcessPending(evoc);
                        evnd.Children.Add(new LeadingSpacing(cursor.GetSource().GetKern(entry)));
                        return ParseStep.Move;
                    }
                    // A substitution from the boundary state sets evob, and a substitution with an
                    // empty stack sets evoc; CloseGroup later turns these into Leading and
                    // Trailing.
                    if (CurrentChar == 256) {
                        evob = true;
                    } else if (NodeStack.Count == 0) {
                        evoc = true;
                    }
                    GetScanner().FlushPending();
                    switch (entry.GetThirdByte()) {
                    // Codes 1 and 5 replace the current character and reload its info.
                    case 1:
                    case 5:
                        CurrentChar = (char)entry.GetFourthByte();
                        CurrentState = cursor.GetSource().GetCharInfo(CurrentChar);
                        PendingTrigger = true;
                        break;
                    case 2:
                    // Codes 2 and 6 replace the lookahead. An empty stack gets a new wrapper and
                    // evns becomes 256; a non-null top is wrapped as Inner of the new wrapper;
                    // otherwise the top's code is overwritten.
                    case 6:
                        LookaheadChar = (char)entry.GetFourthByte();
                        if (NodeStack.Count == 0) {
                            NodeStack.Push(new ResourceWrapper(LookaheadChar));
                            evns = 256;
                        } else if (NodeStack.Peek() != null) {
                            wrapper = new ResourceWrapper(LookaheadChar);
                            wrapper.Inner = NodeStack.Pop();
                            NodeStack.Push(wrapper);
                        } else {
                            NodeStack.Peek().Code = LookaheadChar;
                        }
                        break;
                    case 3:
                        // Code 3 pushes the replacement as an extra lookahead character.
                        LookaheadChar = (char)entry.GetFourthByte();
                        NodeStack.Push(new ResourceWrapper(LookaheadChar));
                        break;
                    case 7:
                    // Codes 7 and 11 close pending groups first and move MarkIndex past them
                    // before replacing the current character, so the new character starts a new
                    // group.
                    case 11:
                        ProcessPending(false);
                        MarkIndex = evnd.Children.Count - 1;
                        CurrentChar = (char)entry.GetFourthByte();
                        CurrentState = cursor.GetSource().GetCharInfo(CurrentChar);
                        PendingTrigger = true;
                        break;
                    default:
                        // Any other code (0, 4 and the rest below 128) replaces the current
                        // character and ends matching: Wrapup with an empty stack, Lookahead
                        // otherwise.
                        CurrentChar = (char)entry.GetFourthByte();
                        PendingTrigger = true;
                        if (NodeStack.Count == 0) {
                            return ParseStep.Wrapup;
                        }
                        return ParseStep.Lookahead;
                    }
                    // Codes 5, 6 and 11 stop after one substitution; codes 1, 2, 3 and 7 keep
                    // matching with the new state.
                    if (entry.GetThirdByte() > 4 && entry.GetThirdByte() != 7) {
                        return ParseStep.Wrapup;
                    }
                    if (CurrentChar < 256) {
                        return ParseStep.LigLoop;
                    }
                    // A current character of 256 continues from the boundary label instead of a
                    // character's own table.
                    NextIndex = cursor.GetSource().GetBoundaryLabel();
                    return ParseStep.LigEntry;
                }
                // On a mismatch, a first byte of 0 steps to the next entry. A value from 1 to 127
                // skips that many entries plus one, so byte 2 at index 10 moves to 13, and 128 or
                // more ends the list with Wrapup.
                if (entry.GetFirstByte() == 0) {
                    NextIndex++;
                } else {
                    if (entry.GetFirstByte() >= 128) {
                        return ParseStep.Wrapup;
                    }
                    NextIndex += entry.GetFirstByte() + 1;
                }
                step = ParseStep.LigEntry;
            }
        }
    }
    /// <summary>
    /// Returns the cursor's cached placement, building it from the source's space, stretch and
    /// shrink with Normal orders on first use. Later calls with the same cursor therefore return
    /// the same instance.
    /// </summary>
    private TextPlacement EnsureRecord() {
        SourceCursor cursor = GetScanner().GetFormatter().GetCursor(GetScanner().GetStringLength());
        TextPlacement placement = cursor.GetTableStyle();
        if (placement != null) {
            return placement;
        }
        placement = new TextPlacement(cursor.GetSource().GetSpace(), cursor.GetSource().GetSpaceStretch(), BorderSpec.Normal, cursor.GetSource().GetSpaceShrink(), BorderSpec.Normal);
        cursor.SetTableStyle(placement);
        return placement;
    }
    /// <summary>
    /// Flags of 2000 or more use slot 14 directly when it is not the Plain instance; otherwise the
    /// placement is derived from slot 13 or the cursor's cached one and scaled by the flags.
    /// </summary>
    private void AddRangeEntry() {
        if (evnd.GetFlags() >= 2000 && !ReferenceEquals(GetScanner().GetRequestSlot14(), TextPlacement.Plain)) {
            evnd.Children.Add(new RepeatNode2(GetScanner().GetRequestSlot14(), TokenType.Option13.GetNumericCode()));
        } else {
            TextPlacement placement = ReferenceEquals(GetScanner().GetRequestSlot13(), TextPlacement.Plain) ? EnsureRecord() : GetScanner().GetRequestSlot13();
            // The adjustments below are applied to a new TextPlacement built from the base values.
            placement = new TextPlacement(placement.offset, placement.horizontal.Amount, placement.horizontal.Order, placement.vertical.Amount, placement.vertical.Order);
            if (evnd.GetFlags() >= 2000) {
                // From flags 2000 upward, the source's extra space is added to the offset.
                placement.offset += GetScanner().GetFormatter().GetCursor(GetScanner().GetStringLength()).GetSource().GetExtraSpace();
            }
            // The horizontal amount gets flags as multiplier and 1000 as divisor; the vertical
            // amount gets the two swapped. evof and evog are passed by reference for both calls.
            placement.horizontal.Amount = FixedPointMath.ScaleAndDivide(placement.horizontal.Amount, evnd.GetFlags(), 1000, ref evof, ref evog);
            placement.vertical.Amount = FixedPointMath.ScaleAndDivide(placement.vertical.Amount, 1000, evnd.GetFlags(), ref evof, ref evog);
            evnd.Children.Add(new RepeatNode2(placement));
        }
    }
    /// <summary>
    /// Empty hook that EmitOpcodeSequence calls before emitting anything.
    /// </summary>
    protected virtual void OnBeginEmit() {
    }
    private void EmitOpcodeSequence() {
        OnBeginEmit();
        // The token value is pushed back before currentState.Value is overwritten with 804, which
        // PushValueSpecial then pushes after the statement lines.
        GetScanner().PushValue(currentState.Value);
        currentState.Value = 804;
        GetScanner().BeginStatement(StringDecoder2.GetString(1579600129));
        GetScanner().AddLine(StringDecoder2.GetString(1579600168), true).AddLine(StringDecoder2.GetString(1579600361), false);
        GetScanner().PushValueSpecial(currentState.Value);
    }
    /// <summary>
    /// Starts a statement with the current token, a string and the frame depth, but does not finish
    /// it; callers must add lines and call FinishStatement.
    /// </summary>
    private void EmitFieldAccess() {
        OutputWriter writer = GetScanner().BeginStatement(StringDecoder2.GetString(1579637158));
        OutputWriter next = writer.AppendToken(currentState).AppendString(StringDecoder2.GetString(1579600278));
        next.AppendNumber(evnd.Depth);
    }
    private void EmitIdentifierSequence() {
        EmitFieldAccess();
        GetScanner().AddLine(StringDecoder2.GetString(1579600298), true).AddLine(StringDecoder2.GetString(1579599981), false).AddLine(StringDecoder2.GetString(1579599897), false).AddLine(StringDecoder2.GetString(1579600065), false);
        GetScanner().FinishStatement();
    }
    /// <summary>
    /// True at positive depth. Otherwise it emits the identifier sequence as a side effect and
    /// returns false, so callers need not report the case again.
    /// </summary>
    private bool HasActiveValue() {
        if (evnd.Depth > 0) {
            return true;
        }
        EmitIdentifierSequence();
        return false;
    }
    /// <summary>
    /// Returns true, making NextAction return Stop, only when the linker is idle, the frame has no
    /// children and the scanner counter is zero. Otherwise the token is pushed back, three closing
    /// nodes are appended and the linker runs.
    /// </summary>
    private bool TryFinishFlow() {
        if (!HasActiveValue()) {
            return false;
        }
        if (GetLinker().IsIdle() && evnd.Children.Count == 0 && GetScanner().GetCounterValue() == 0) {
            return true;
        }
        GetScanner().PushValue(currentState.Value);
        evnd.Children.Add(new KeywordOperator(GetScanner().GetLimitSlot04()));
        evnd.Children.Add(new RepeatNode2(TextPlacement.Scaled.Invert(false)));
        evnd.Children.Add(new ChildSelector2(-1073741824));
        GetLinker().Run();
        return false;
    }
    private void EmitByteConstant() {
        // The character selects the section: 0 to 3 set a fixed inverted placement, and 4 and 5
        // scan glue of the two kinds. Any other value keeps the current section.
        byte kind = (byte)currentState.Char;
        switch (kind) {
        default:
            break;
        case 0:
            SetSection(TextPlacement.Shifted.Invert(false));
            break;
        case 1:
            SetSection(TextPlacement.Scaled.Invert(false));
            break;
        case 2:
            SetSection(TextPlacement.Elastic.Invert(false));
            break;
        case 3:
            SetSection(TextPlacement.Negated.Invert(false));
            break;
        case 4:
            ScanGlue(OperandKind2.Glue);
            break;
        case 5:
            ScanGlue(OperandKind2.MuGlue);
            break;
        }
        RepeatNode2 node = new RepeatNode2(GetSection());
        evnd.Children.Add(node);
        // Only kind 5 marks the node with repeat 99.
        if (kind == 5) {
            node.repeat = 99;
        }
    }
    private void EmitRecordOperand() {
        byte kind = (byte)currentState.Char;
        // Only kind 3 passes true as the first ScanDimension flag; the kind byte is then cast to
        // the spacing style of the appended node.
        ScanDimension(kind == 3, false, false, string.Empty);
        evnd.Children.Add(new LeadingSpacing(GetDepth(), (SpacingStyle)kind));
    }
}
