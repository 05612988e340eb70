/*
 * Processes one parsed token for ScriptParser. ReadAction adds the absolute Context.Id to the
 * token kind Token.ggyq and switches on the sum. Each case appends nodes to Context.Children,
 * drives the scanner, or reports an error. Only cases that set the step to 70 enter the character
 * path, a step-driven loop over MoveToCharacter, MoveLigature, LookAhead and ProcessLigatureKern
 * that collects characters on the atli stack and turns them into CharCell, ArrayNode2 and Gap
 * children. These helpers share the fields atkv, atlf, atlg, atlh, atli, atlj, atlk, atll and
 * atky, so each depends on the values the others leave there.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using System.ComponentModel;

internal partial class ScriptParser : PathVisitorBase
{
    /// <summary>
    /// Returns 21, 60 or 130, or, after the character loop, whatever step stopped it. The step
    /// starts at 60, so any case that does not assign it returns 60 unchanged. Only cases that set
    /// it to 70 reach the character and ligature loop after the switch.
    /// </summary>
    protected override SourceParser.StepResult ReadAction()
    {
        SourceParser.StepResult step = (SourceParser.StepResult)60;
        FieldInfo2 font;
        TagNode tag;
        // The key combines the magnitude of the context Id with the token kind, so one action is
        // often listed under several sums, one for each Id magnitude it applies to. Sums with no
        // case fall to default, which leaves the step at 60.
        switch (Math.Abs(Context.Id) + (int)Token.ggyq)
        {
            default:
                break;
            case 113:
            case 114:
            case 170:
                // Step 70 is the only value that sends control into the character path after the
                // switch.
                step = (SourceParser.StepResult)70;
                break;
            case 118:
                atno();
                // atno followed by GetStateIndex puts the resolved value into Token.ggyr, so the
                // character path reads it as though it had been the token's own character.
                Token.ggyr = (char)GetStateIndex();
                step = (SourceParser.StepResult)70;
                break;
            case 167:
                ParseUntilOutput();
                // When the next token is one of the character kinds 11, 12, 68 or 16, atld is set.
                // The character path then uses atky = 0 and starts at step 92, skipping the font's
                // starting ligature entry.
                if (Token.ggyq == (TokenKind3)11 || Token.ggyq == (TokenKind3)12 || Token.ggyq == (TokenKind3)68 || Token.ggyq == (TokenKind3)16)
                {
                    atld = true;
                }

                step = (SourceParser.StepResult)21;
                break;
            case 112:
                // With a space factor of exactly 1000, AppendNormalSpace uses the plain space
                // glue. Any other factor goes to AppendSpace, which scales the glue. Both branches
                // return 60.
                if (Context.GetCellLowWord() == 1000)
                {
                    AppendNormalSpace();
                    step = (SourceParser.StepResult)60;
                    break;
                }

                AppendSpace();
                break;
            case 166:
            case 267:
                AppendNormalSpace();
                step = (SourceParser.StepResult)60;
                break;
            case 40:
            case 141:
            case 242:
                // The base ShouldSkipOpcode always returns true after skipping newlines, so these
                // sums return 21 unless an override returns false, in which case they return 60.
                if (!ShouldSkipOpcode())
                {
                    break;
                }

                step = (SourceParser.StepResult)21;
                break;
            case 15:
                // IsAllOver returns true only when Context.Id is positive and nothing is pending.
                // That ends the read with 130. Otherwise it has already appended its closing
                // nodes.
                if (!IsAllOver())
                {
                    break;
                }

                return (SourceParser.StepResult)130;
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
                ReportIllegalCase();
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
                InsertMathShift();
                break;
            case 37:
            case 137:
            case 238:
                // After the atob node is added, a context with |Id| 1 has its cell index reset and
                // a context with |Id| 102 has its low word (the space factor) reset to 1000. Other
                // Ids are left alone.
                Context.Children.Add(atob(true));
                if (Math.Abs(Context.Id) == 1)
                {
                    Context.SetCellIndex(-65536000);
                    break;
                }

                if (Math.Abs(Context.Id) != 102)
                {
                    break;
                }

                Context.SetCellLowWord(1000);
                break;
            case 28:
            case 128:
            case 229:
            case 231:
                AppendGlue();
                break;
            case 30:
            case 131:
            case 232:
            case 233:
                AppendKern();
                break;
            case 2:
            case 103:
                GetScanner().axlj((Frame)1);
                break;
            case 62:
            case 163:
            case 264:
                GetScanner().axlj((Frame)14);
                break;
            case 63:
            case 164:
            case 265:
                // The closing token is accepted only inside a frame of kind 14. Any other frame is
                // reported through EmitGroupStart.
                if (GetScanner().axiz() == (Frame)14)
                {
                    GetScanner().axlp();
                    break;
                }

                EmitGroupStart();
                break;
            case 3:
            case 104:
            case 205:
                DispatchOpcode2();
                break;
            case 22:
            case 124:
            case 225:
            {
                // The sign is read from Token.ggyr before atnv runs, because atnv may overwrite
                // the token. A zero character gives a positive value and any other gives a
                // negative one.
                char sign = Token.ggyr;
                atnv();
                HandleInputValue(((sign == 0) ? 1 : (-1)) * GetStateIndex());
                break;
            }

            case 32:
            case 133:
            case 234:
                // For example, if NextErrorCode returns 150 and Token.ggyr is 2, HandleInputValue
                // receives 52.
                HandleInputValue(NextErrorCode() - 100 + Token.ggyr);
                break;
            case 21:
            case 122:
            case 223:
                HandleInput(0);
                break;
            case 44:
                BeginGroup(Token.ggyr > '\0');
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
                // The current token is handed back to the scanner through dnmh before
                // BeginGroup(true) runs.
                GetScanner().dnmh(Token.ggyt);
                BeginGroup(true);
                break;
            case 145:
            case 246:
                AddTextNode();
                break;
            case 14:
                FlushPending();
                // The pending material is always flushed, but cnbi runs only when Context.Id is
                // positive.
                if (Context.Id <= 0)
                {
                    break;
                }

                GetCodeGenerator().cnbi();
                break;
            case 115:
                // A negative dnje result is reported through EmitGroupStart first. Flush4 then
                // runs in every case, and cnbi runs only when Context.Id is exactly 1.
                if (GetScanner().dnje() < 0)
                {
                    EmitGroupStart();
                }

                Flush4();
                if (Context.Id != 1)
                {
                    break;
                }

                GetCodeGenerator().cnbi();
                break;
            case 116:
            case 126:
            case 129:
            case 134:
            case 138:
                ProcessEndMarker();
                break;
            case 38:
            case 139:
            case 140:
            case 240:
            case 241:
                BeginNewAtom();
                break;
            case 19:
            case 120:
            case 221:
                EmitListNode();
                break;
            case 43:
            case 144:
            case 245:
                AddCharacterNode();
                break;
            case 26:
            case 127:
            case 228:
                TryCloseBlock();
                break;
            case 25:
            case 125:
            case 226:
                __nb606aaf16b6f51fb233df23d();
                break;
            case 146:
                AddReference();
                break;
            case 247:
                Context.Children.Add(new Gap(0));
                break;
            case 149:
            case 250:
                BeginBlock();
                break;
            case 147:
                LayoutAtom();
                break;
            case 5:
            case 6:
            case 106:
            case 107:
            case 207:
            case 208:
                HandleMarkerShift();
                break;
            case 35:
            case 136:
            case 237:
                CommitModeA();
                break;
            case 64:
            case 165:
            case 266:
                CommitModeB();
                break;
            case 33:
            case 135:
                // atox is skipped while anything is pending.
                if (HasPending())
                {
                    break;
                }

                atox();
                break;
            case 235:
                // IsPrivileged reports an error and returns false when Context.Id is not positive.
                // Past that check, atox needs the scanner to be in a frame of kind 15, and any
                // other frame is reported.
                if (!IsPrivileged())
                {
                    break;
                }

                if (GetScanner().axiz() == (Frame)15)
                {
                    atox();
                    break;
                }

                EmitGroupStart();
                break;
            case 10:
            case 111:
                FinishStatement();
                break;
            case 68:
            case 169:
            case 270:
                CommitModeC();
                break;
            case 105:
                atrl();
                break;
            case 251:
                if (IsPrivileged() && GetScanner().axiz() == (Frame)15)
                {
                    atrm();
                    break;
                }

                EmitGroupStart();
                break;
            case 204:
                // The TagNode is added before the token is handed to dnmh and atrp(0) runs.
                tag = new TagNode();
                Context.Children.Add(tag);
                GetScanner().dnmh(Token.ggyt);
                atrp(0);
                break;
            case 214:
            case 215:
            case 271:
                atrq(GetScanner().axkn(Token.ggyr));
                break;
            case 219:
                atno();
                Token.ggyr = (char)GetStateIndex();
                atrq(GetScanner().axkn(Token.ggyr));
                break;
            case 220:
                atnq();
                atrq(GetStateIndex());
                break;
            case 272:
                atrq(Token.ggyr);
                break;
            case 218:
                atnr();
                // Integer division keeps only the part above the low 12 bits. For example, 8192
                // becomes 2 and 4095 becomes 0.
                atrq(GetStateIndex() / 4096);
                break;
            case 253:
                tag = new TagNode((NodeKind4)(int)Token.ggyr, (Kind)0);
                Context.Children.Add(tag);
                atrp(0);
                break;
            case 254:
                atrr();
                break;
            case 269:
                atrt();
                break;
            case 248:
            case 249:
                atru();
                break;
            case 259:
                // PushScope runs before Context.Id and the cell index are set, so the -1 Id and
                // the reset index go to whatever Context refers to after the push.
                atot((Frame)12, false);
                FlushPending();
                PushScope();
                Context.Id = -1;
                Context.SetCellIndex(-65536000);
                if (GetScanner().dneb() == null)
                {
                    break;
                }

                // The dneb token list is passed to dnmf only when dneb is non-null.
                GetScanner().dnmf(GetScanner().dneb(), (Action2)11);
                break;
            case 256:
                Context.Children.Add(new ByteToken((byte)Token.ggyr));
                break;
            case 258:
                Context.Children.Add(new NestedLevel(Spacing2.DefaultFontStyle, 98));
                break;
            case 257:
                atrv();
                break;
            case 210:
            case 211:
                atrx();
                break;
            case 255:
                atry();
                break;
            case 252:
                __n9401f6bdc2147ed91d32a01e();
                break;
            case 206:
                if (GetScanner().axiz() == (Frame)15)
                {
                    atsa();
                    break;
                }

                EmitGroupStart();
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
                atse();
                break;
            case 41:
            case 142:
            case 243:
                ParseStatement();
                atln = Token.ggyt;
                break;
            case 42:
            case 143:
            case 244:
                ParseStatement();
                GetScanner().axlo(Token.ggyt);
                break;
            case 61:
            case 162:
            case 263:
                atsr();
                break;
            case 59:
            case 160:
            case 261:
                atss();
                break;
            case 58:
            case 159:
            case 260:
                atst();
                break;
            case 20:
            case 121:
            case 222:
                __n44a1561cf2b43479adcf9306(false);
                break;
            case 60:
            case 161:
            case 262:
                DispatchOpcode();
                break;
        }

        // Steps 21 and 60 return at once. Only step 70 continues into the character loop.
        if (step == (SourceParser.StepResult)21)
        {
            return step;
        }

        if (step == (SourceParser.StepResult)60)
        {
            return step;
        }

        if ((int)step <= 70)
        {
            // Before the character is taken, the space factor is updated from this character's
            // axkm value.
            AdjustSpaceFactor();
            atkv = GetScanner().axip();
            // atkv holds the current font index. The font's cdvk and bhcd values are kept in atlb
            // and atlc, which LookAhead and LookAheadCharacter later compare against.
            font = GetScanner().dnkl().dfot(atkv);
            atlb = font.bhbm().cdvk();
            atlc = font.bhcd();
            // SyncIndent runs only in a positive-Id context whose stored cell high word differs
            // from the scanner's dngt value.
            if (Context.Id > 0 && GetScanner().dngt() != Context.GetCellHighWord())
            {
                SyncIndent();
            }

            // atlf is the character now being built and becomes the first entry on the atli stack.
            // atlh marks the last child before this run, so PackLigature later gathers every child
            // after it.
            atlf = Token.ggyr;
            atli.Push(new ScopeEntry(atkv, atlf));
            atlh = Context.Children.Count - 1;
            // atld comes from case 167 and is consumed here once. It forces atky to 0, so the
            // font's starting ligature entry (cdvj) is not used for this run.
            if (atld)
            {
                atld = false;
                atky = 0;
            }
            else
            {
                atky = font.bhbm().cdvj();
            }

            // With no starting entry, the loop begins at step 92 and places the character itself.
            // Otherwise, step 91 starts from the sentinel 'Ā' (256) as the left character and the
            // real character as the right one, atlg, so the font's starting ligature program
            // applies first.
            if (atky == 0)
            {
                step = (SourceParser.StepResult)92;
            }
            else
            {
                atlg = atlf;
                atlf = 'Ā';
                step = (SourceParser.StepResult)91;
            }

            // Step ranges pick the handler. A step of 80 or less first runs WrapUp. Steps up to 92
            // go to MoveToCharacter, up to 95 to MoveLigature, up to 101 to LookAhead, and up to
            // 110 to ProcessLigatureKern. The loop exits only when MoveToCharacter returns 60 or
            // less.
            while (true)
            {
                if ((int)step <= 80)
                {
                    // Step 80 comes from ProcessLigatureKern when no further ligature or kern
                    // applies. The finished run is packed, passing atll as the boundary flag,
                    // before the next character is loaded from the stack.
                    WrapUp(atll);
                }

                if ((int)step <= 92)
                {
                    step = MoveToCharacter(step, font);
                    if ((int)step > 60)
                    {
                        continue;
                    }

                    break;
                }

                if ((int)step <= 95)
                {
                    step = MoveLigature(font);
                }
                else if ((int)step <= 101)
                {
                    step = LookAhead();
                }
                else if ((int)step <= 110)
                {
                    step = ProcessLigatureKern(font);
                }
            }
        }

        return step;
    }

    /// <summary>
    /// The base version always returns true, which makes the matching ReadAction cases return 21.
    /// Overrides can return false to leave the step at 60.
    /// </summary>
    protected virtual bool ShouldSkipOpcode()
    {
        SkipNewlines();
        return true;
    }

    private void AppendNormalSpace()
    {
        NestedLevel level;
        // ReferenceEquals compares against the shared DefaultFontStyle instance. Only when that
        // exact instance is set does the space fall back to the font's own glue.
        if (object.ReferenceEquals(GetScanner().dndq(), Spacing2.DefaultFontStyle))
        {
            level = new NestedLevel(GetFontGlue());
        }
        else
        {
            level = new NestedLevel(GetScanner().dndq(), Mode3.dhxf.dhxo());
        }

        Context.Children.Add(level);
    }

    /// <summary>
    /// Maps the character's axkm value into the context's low word. A value of 1000 is stored as
    /// is. A value from 1 to 999 is stored. Zero leaves the word unchanged. Above 1000, the value
    /// is stored only if the current word is already at least 1000; otherwise 1000 is stored, so a
    /// run at 999 meeting 3000 moves to 1000.
    /// </summary>
    private void AdjustSpaceFactor()
    {
        atla = GetScanner().axkm(Token.ggyr);
        if (atla == 1000)
        {
            Context.SetCellLowWord(1000);
            return;
        }

        if (atla < 1000)
        {
            if (atla > 0)
            {
                Context.SetCellLowWord((ushort)atla);
            }

            return;
        }

        Context.SetCellLowWord((ushort)((Context.GetCellLowWord() >= 1000) ? atla : 1000));
    }

    /// <summary>
    /// Moves every child after index atlh into one ArrayNode2 with font atkv and character atlf.
    /// For example, with atlh 4 and 7 children, children 5 and 6 are moved. Each moved child must
    /// be a CharCell, or the cast throws.
    /// </summary>
    private void PackLigature(bool boundary)
    {
        List<Node2> tail = Context.Children.GetRange(atlh + 1, Context.Children.Count - atlh - 1);
        Context.Children.RemoveRange(atlh + 1, Context.Children.Count - atlh - 1);
        List<CharCell> characters = new List<CharCell>();
        foreach (Node2 node in tail)
        {
            characters.Add((CharCell)node);
        }

        ArrayNode2 array = new ArrayNode2(atkv, atlf, characters);
        if (atlk)
        {
            // atlk replaces the flags with 2. The boundary test below may then OR in 1, giving 3
            // when both apply.
            array.fluo = (BlockFlags)2;
            atlk = false;
        }

        // The boundary flag is recorded only when no characters remain on the atli stack, and it
        // clears atll so that later packs do not repeat it.
        if (boundary && atli.Count == 0)
        {
            array.fluo |= (BlockFlags)1;
            atll = false;
        }

        Context.Children.Add(array);
        atlj = false;
    }

    /// <summary>
    /// Does nothing while atlf is the 256 sentinel or above. Otherwise it packs a pending ligature
    /// (atlj). A Block3 is appended after it when the last CharCell after atlh matches the font's
    /// bhbz symbol, but only in a positive-Id context.
    /// </summary>
    private void WrapUp(bool boundary)
    {
        if (atlf >= 256)
        {
            return;
        }

        if (atlh < Context.Children.Count - 1 && ((CharCell)Context.Children[Context.Children.Count - 1]).Symbol == GetScanner().dnkl().dfot(atkv).bhbz())
        {
            atle = true;
        }

        if (atlj)
        {
            PackLigature(boundary);
        }

        if (atle)
        {
            atle = false;
            if (Context.Id > 0)
            {
                Context.Children.Add(new Block3());
            }
        }
    }

    /// <summary>
    /// Step 90 or less reloads atlf and atlh from the stack top, and returns 21 if the stack is
    /// empty. Step 91 routes a null top to MoveLigature with 95. Step 92 checks the character
    /// against the font's cdvm..cdvn range and atkw's byol flag. On a failure it reports through
    /// dfou, pops the entry and returns 60. Otherwise it adds the entry as a child and returns 100
    /// to look ahead.
    /// </summary>
    private SourceParser.StepResult MoveToCharacter(SourceParser.StepResult step, FieldInfo2 font)
    {
        if ((int)step <= 90)
        {
            if (atli.Count == 0)
            {
                return (SourceParser.StepResult)21;
            }

            atlh = Context.Children.Count - 1;
            atlf = atli.Peek().Symbol;
        }

        if ((int)step <= 91 && atli.Peek() == null)
        {
            return (SourceParser.StepResult)95;
        }

        if ((int)step <= 92)
        {
            if (Token.ggyr < font.bhbm().cdvm() || Token.ggyr > font.bhbm().cdvn())
            {
                GetScanner().dnkl().dfou(atkv, Token.ggyr);
                atli.Pop();
                return (SourceParser.StepResult)60;
            }

            atkw = font.bhbm().cdwf(atlf);
            if (!atkw.byol())
            {
                GetScanner().dnkl().dfou(atkv, Token.ggyr);
                atli.Pop();
                return (SourceParser.StepResult)60;
            }

            // The stack entry itself is the child node here, so the same object stays on atli
            // while the lookahead runs.
            Context.Children.Add(atli.Peek());
        }

        return (SourceParser.StepResult)100;
    }

    /// <summary>
    /// Pops the top entry and adds its wrapped fhos character, if there is one. This sets atlj so
    /// WrapUp will pack the run. When this empties the stack and a character was added, it goes to
    /// LookAhead. Otherwise the next right character comes from the new top, or from atlb when the
    /// stack is empty, and ligature processing resumes.
    /// </summary>
    private SourceParser.StepResult MoveLigature(FieldInfo2 font)
    {
        CharCell inner = ((ScopeEntry)atli.Pop()).fhos;
        if (inner != null)
        {
            Context.Children.Add(inner);
        }

        atkw = font.bhbm().cdwf(atlf);
        atlj = true;
        if (atli.Count == 0 && inner != null)
        {
            return (SourceParser.StepResult)100;
        }

        atlg = (char)((atli.Count == 0) ? atlb : atli.Peek().Symbol);
        return (SourceParser.StepResult)110;
    }

    /// <summary>
    /// Reads the next token. Character kinds (11, 12, 68, and 16 after atno resolves the value)
    /// become the new right character. Any other token ends the run: atlg gets atlb (set to 256 for
    /// kind 65, which blocks further ligatures), and the stack is cleared.
    /// </summary>
    private SourceParser.StepResult LookAhead()
    {
        ReadTokens();
        TokenKind3 kind = Token.ggyq;
        if (kind == (TokenKind3)11 || kind == (TokenKind3)12 || kind == (TokenKind3)68)
        {
            return LookAheadCharacter();
        }

        ParseWhileMarkup();
        switch (Token.ggyq)
        {
            case (TokenKind3)11:
            case (TokenKind3)12:
            case (TokenKind3)68:
                return LookAheadCharacter();
            case (TokenKind3)16:
                atno();
                Token.ggyr = (char)GetStateIndex();
                return LookAheadCharacter();
            case (TokenKind3)65:
                atlb = 256;
                break;
        }

        atlg = (char)atlb;
        atli.Clear();
        return (SourceParser.StepResult)110;
    }

    /// <summary>
    /// The new character is pushed so it can be placed later. If it equals the font's bhcd value in
    /// atlc, atlg is replaced by the 256 sentinel, which ProcessLigatureKern treats as "no
    /// ligature".
    /// </summary>
    private SourceParser.StepResult LookAheadCharacter()
    {
        AdjustSpaceFactor();
        atlg = Token.ggyr;
        atli.Push(new ScopeEntry(atkv, atlg));
        if (atlg == atlc)
        {
            atlg = 'Ā';
        }

        return (SourceParser.StepResult)110;
    }

    /// <summary>
    /// Walks the font's ligature and kern entries for the pair atlf and atlg, starting at atkw's
    /// byoj index. When ctjm or bhcf holds, the pair is skipped and 80 is returned. The loop ends
    /// with 80 to pack, 90 after adding a kern, 91 to continue with the stack, or 110 to restart
    /// with a new left character.
    /// </summary>
    private SourceParser.StepResult ProcessLigatureKern(FieldInfo2 font)
    {
        if (GetHost().ctjm() || font.bhcf())
        {
            return (SourceParser.StepResult)80;
        }

        SourceParser.StepResult step = (SourceParser.StepResult)110;
        SegmentFlags entry = null;
        while (true)
        {
            if (step == (SourceParser.StepResult)110)
            {
                if (atkw.byoh() != TagKind.LigTag || atlg == 256)
                {
                    return (SourceParser.StepResult)80;
                }

                atky = atkw.byoj();
                entry = font.bhbm().cdwl((ushort)atky);
                // A FlagOne above 128 at the first entry makes it an indirect start. The real
                // index is 256 * FlagThree + FlagFour; for example, 1 and 5 give 261. Step 111
                // then loads that entry.
                if (entry.GetFlagOne() <= 128)
                {
                    step = (SourceParser.StepResult)112;
                    continue;
                }

                atky = (ushort)(256 * entry.GetFlagThree() + entry.GetFlagFour());
            }

            if ((int)step <= 111)
            {
                entry = font.bhbm().cdwl((ushort)atky);
            }

            if ((int)step <= 112)
            {
                if (entry.GetFlagTwo() == atlg && entry.GetFlagOne() <= 128)
                {
                    // A FlagThree of 128 or more makes a match a kern. The run is wrapped up, a
                    // Gap sized by cdwm(entry) is added, and step 90 reloads from the stack.
                    if (entry.GetFlagThree() >= 128)
                    {
                        WrapUp(atll);
                        Context.Children.Add(new Gap(font.bhbm().cdwm(entry)));
                        return (SourceParser.StepResult)90;
                    }

                    // Before a ligature replaces characters, atlk is set when the left side is the
                    // 256 sentinel, and atll is set when it is the last stacked character, so
                    // PackLigature can flag the boundaries.
                    if (atlf == 256)
                    {
                        atlk = true;
                    }
                    else if (atli.Count == 0)
                    {
                        atll = true;
                    }

                    GetScanner().dnlg();
                    switch (entry.GetFlagThree())
                    {
                        // FlagThree values with no listed case (0, 4 and others below 128) replace
                        // the left character with FlagFour and end this pair. They return 80 if
                        // the stack is empty, else 91.
                        default:
                            atlf = (char)entry.GetFlagFour();
                            atlj = true;
                            if (atli.Count == 0)
                            {
                                return (SourceParser.StepResult)80;
                            }

                            return (SourceParser.StepResult)91;
                        case 1:
                        case 5:
                            atlf = (char)entry.GetFlagFour();
                            atkw = font.bhbm().cdwf(atlf);
                            atlj = true;
                            break;
                        case 7:
                        case 11:
                            // For 7 and 11 the current run is packed first with no boundary, and a
                            // new run starts after the last child.
                            WrapUp(false);
                            atlh = Context.Children.Count - 1;
                            atlf = (char)entry.GetFlagFour();
                            atkw = font.bhbm().cdwf(atlf);
                            atlj = true;
                            break;
                        case 2:
                        case 6:
                            {
                                atlg = (char)entry.GetFlagFour();
                                if (atli.Count == 0)
                                {
                                    atli.Push(new ScopeEntry(atlg));
                                    atlb = 256;
                                }
                                else if (atli.Peek() != null)
                                {
                                    ScopeEntry wrapper = new ScopeEntry(atlg);
                                    wrapper.fhos = atli.Pop();
                                    atli.Push(wrapper);
                                }
                                else
                                {
                                    atli.Peek().Symbol = atlg;
                                }

                                break;
                            }
                        case 3:
                            {
                                atlg = (char)entry.GetFlagFour();
                                ScopeEntry wrapper = new ScopeEntry(atlg);
                                wrapper.fhos = atli.Pop();
                                atli.Push(wrapper);
                                break;
                            }
                    }

                    // FlagThree values 5, 6 and 11 stop after one substitution with 80. Values 1,
                    // 2, 3 and 7 keep matching: with a real left character they go back to step
                    // 110, and with the 256 sentinel they go to the font's starting entry, cdvj,
                    // at step 111.
                    if (entry.GetFlagThree() > 4 && entry.GetFlagThree() != 7)
                    {
                        return (SourceParser.StepResult)80;
                    }

                    if (atlf < 256)
                    {
                        return (SourceParser.StepResult)110;
                    }

                    atky = font.bhbm().cdvj();
                    step = (SourceParser.StepResult)111;
                    continue;
                }

                // On a mismatch, a FlagOne of 0 moves to the next entry. A value from 1 to 127
                // skips ahead FlagOne + 1 entries; for example, atky 40 with FlagOne 2 moves to
                // 43. A value of 128 or more ends the program.
                if (entry.GetFlagOne() == 0)
                {
                    atky++;
                }
                else
                {
                    if (entry.GetFlagOne() >= 128)
                    {
                        return (SourceParser.StepResult)80;
                    }

                    atky += entry.GetFlagOne() + 1;
                }

                step = (SourceParser.StepResult)111;
            }
        }
    }

    /// <summary>
    /// The glue is built once from the font's cdvp, cdvq and cdvr values with zero CellRef orders.
    /// It is stored back on the font through bhbw, so later calls return the stored instance.
    /// </summary>
    private Spacing2 GetFontGlue()
    {
        FieldInfo2 font = GetScanner().dnkl().dfot(GetScanner().axip());
        Spacing2 glue = font.bhbv();
        if (glue != null)
        {
            return glue;
        }

        glue = new Spacing2(font.bhbm().cdvp(), font.bhbm().cdvq(), (CellRef)0, font.bhbm().cdvr(), (CellRef)0);
        font.bhbw(glue);
        return glue;
    }

    private void AppendSpace()
    {
        // From a low word of 2000 upward, a non-default dndr glue takes precedence. Otherwise a
        // non-default dndq glue is used unscaled.
        if (Context.GetCellLowWord() >= 2000 && !object.ReferenceEquals(GetScanner().dndr(), Spacing2.DefaultFontStyle))
        {
            Context.Children.Add(new NestedLevel(GetScanner().dndr(), Mode3.dhxg.dhxo()));
            return;
        }

        if (!object.ReferenceEquals(GetScanner().dndq(), Spacing2.DefaultFontStyle))
        {
            Context.Children.Add(new NestedLevel(GetScanner().dndq()));
            return;
        }

        Spacing2 fontGlue = GetFontGlue();
        // A new Spacing2 is built from the fields of the cached font glue, so the scaling below is
        // applied to this copy and not to the glue GetFontGlue returns.
        Spacing2 glue = new Spacing2(fontGlue.eddl, fontGlue.eddm.ftxv, fontGlue.eddm.ftxw, fontGlue.eddn.ftxv, fontGlue.eddn.ftxw);
        if (Context.GetCellLowWord() >= 2000)
        {
            // At a low word of 2000 or more, the font's cdvu amount is added to the eddl
            // component.
            glue.eddl += GetScanner().dnkl().dfot(GetScanner().axip()).bhbm().cdvu();
        }

        // MulWide gets the space factor and 1000 in swapped positions for the eddm and eddn
        // components. Its overflow state goes through atlo and atlp.
        glue.eddm.ftxv = SafeIntMath.MulWide(glue.eddm.ftxv, Context.GetCellLowWord(), 1000, ref atlo, ref atlp);
        glue.eddn.ftxv = SafeIntMath.MulWide(glue.eddn.ftxv, 1000, Context.GetCellLowWord(), ref atlo, ref atlp);
        Context.Children.Add(new NestedLevel(glue));
    }

    protected virtual void OnBeforeReset()
    {
    }

    private void InsertMathShift()
    {
        // OnBeforeReset is an empty virtual hook that runs before the token is handed back. Then
        // Token.ggyt is replaced and passed to dnmj.
        OnBeforeReset();
        GetScanner().dnmh(Token.ggyt);
        Token.ggyt = 804;
        GetScanner().dnkw(StringTable5.Lookup(-843627212));
        GetScanner().dnkx(StringTable5.Lookup(-843627061), true).dnkx(StringTable5.Lookup(-843627124), false);
        GetScanner().dnmj(Token.ggyt);
    }

    private void ReportIllegalCommand()
    {
        DocumentPrinter printer = GetScanner().dnkw(StringTable5.Lookup(-843655344));
        printer.AppendInstruction(Token).AppendText(StringTable5.Lookup(-843626939)).AppendCode(Context.Id);
    }

    /// <summary>
    /// Writes the illegal-command message with the token and Context.Id. It then adds four help
    /// lines, of which only the first is passed true, and finishes with dnkz.
    /// </summary>
    private void ReportIllegalCase()
    {
        ReportIllegalCommand();
        GetScanner().dnkx(StringTable5.Lookup(-843626935), true).dnkx(StringTable5.Lookup(-843627008), false).dnkx(StringTable5.Lookup(-843626948), false).dnkx(StringTable5.Lookup(-843626764), false);
        GetScanner().dnkz();
    }

    /// <summary>
    /// A positive Context.Id passes. Any other value is reported as illegal and returns false, so
    /// callers simply stop.
    /// </summary>
    private bool IsPrivileged()
    {
        if (Context.Id > 0)
        {
            return true;
        }

        ReportIllegalCase();
        return false;
    }

    /// <summary>
    /// Returns true only in a positive-Id context when cnag holds, the context has no children and
    /// dnjt is zero. Otherwise the token goes back through dnmh and three closing nodes are
    /// appended before cnbi runs.
    /// </summary>
    private bool IsAllOver()
    {
        if (!IsPrivileged())
        {
            return false;
        }

        if (GetCodeGenerator().cnag() && Context.Children.Count == 0 && GetScanner().dnjt() == 0)
        {
            return true;
        }

        GetScanner().dnmh(Token.ggyt);
        Context.Children.Add(new IndentedElement(GetScanner().dnhb()));
        Context.Children.Add(new NestedLevel(Spacing2.eddi.Negate(false)));
        Context.Children.Add(new IndexedOperation(-1073741824));
        GetCodeGenerator().cnbi();
        return false;
    }

    /// <summary>
    /// Kinds 0 to 3 load a negated predefined Spacing2 into the state buffer. Kinds 4 and 5 let
    /// atoa fill it. Any other kind reuses whatever the buffer already holds. Kind 5 also sets the
    /// new node's Level to 99.
    /// </summary>
    private void AppendGlue()
    {
        byte kind = (byte)Token.ggyr;
        switch (kind)
        {
            case 0:
                SetStateBuffer(Spacing2.Unit.Negate(false));
                break;
            case 1:
                SetStateBuffer(Spacing2.eddi.Negate(false));
                break;
            case 2:
                SetStateBuffer(Spacing2.Full.Negate(false));
                break;
            case 3:
                SetStateBuffer(Spacing2.eddk.Negate(false));
                break;
            case 4:
                atoa((ChangeKind)2);
                break;
            case 5:
                atoa((ChangeKind)3);
                break;
        }

        NestedLevel level = new NestedLevel(GetStateBuffer());
        Context.Children.Add(level);
        if (kind == 5)
        {
            level.Level = 99;
        }
    }

    /// <summary>
    /// atnw is asked for a value when kind is 3. The result is read back through GetStateIndex as
    /// the Gap size, and the kind is kept as its Category.
    /// </summary>
    private void AppendKern()
    {
        byte kind = (byte)Token.ggyr;
        atnw(kind == 3, false, false, string.Empty);
        Context.Children.Add(new Gap(GetStateIndex(), (Category)kind));
    }

    /// <summary>
    /// When the scanner is inside a frame, the token is returned and a list of the tokens that
    /// frame needs is built: two for frame 16, one for 15, 14 or others. A matching closing text
    /// goes to dncr, dnmf inserts the list and help lines follow. With no open frame, only an error
    /// with the instruction is written. Both paths end with dnkz.
    /// </summary>
    protected void EmitGroupStart()
    {
        List<int> list = new List<int>();
        if (GetScanner().axiz() != 0)
        {
            GetScanner().dnmh(Token.ggyt);
            GetScanner().dnkw(StringTable5.Lookup(-843634581));
            switch (GetScanner().axiz())
            {
                case (Frame)16:
                    list.Add(4095 + GetScanner().axfa());
                    list.Add(3118);
                    GetScanner().dncr().AppendPrefixed(StringTable5.Lookup(-843626638));
                    break;
                case (Frame)15:
                    list.Add(804);
                    GetScanner().dncr().AppendChar('$');
                    break;
                case (Frame)14:
                    list.Add(4095 + GetScanner().axez());
                    GetScanner().dncr().AppendPrefixed(StringTable5.Lookup(-843649562));
                    break;
                default:
                    list.Add(637);
                    GetScanner().dncr().AppendChar('}');
                    break;
            }

            GetScanner().dncr().AppendText(StringTable5.Lookup(-843634564));
            GetScanner().dnmf(list, (Action2)4);
            GetScanner().dnkx(StringTable5.Lookup(-843626747), true).dnkx(StringTable5.Lookup(-843626694), false).dnkx(StringTable5.Lookup(-843626525), false).dnkx(StringTable5.Lookup(-843626596), false)
                .dnkx(StringTable5.Lookup(-843628450), false);
        }
        else
        {
            GetScanner().dnkw(StringTable5.Lookup(-843656762)).AppendInstruction(Token);
            GetScanner().dnkx(StringTable5.Lookup(-843626829), true);
        }

        GetScanner().dnkz();
    }
}
