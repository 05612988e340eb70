internal partial class ExpressionParser4 : HookBase
{
    /// <summary>
    /// Reads an optional unit after a number that ScanUnits' caller has already scanned. It returns
    /// true only on two paths. One is a token of kind 68 through 89, for which
    /// __n3454f47f7ca167903676fc1b supplies the multiplier. The other is a font-measure keyword
    /// when mathUnits is false. On both paths the value is combined with start and returned at
    /// once, and AttachFraction is not called. Every other path returns false, and all except one
    /// keyword branch finish through AttachFraction, which folds fraction (a 0..65535 part) into
    /// the result.
    /// </summary>
    private bool ScanUnits(int fraction, bool mathUnits, bool allowFill, string impliedUnit)
    {
        int numerator, denominator, start, value, fontMeasure;

        // With allowFill set, the first keyword starts fpey() at 1. Each repeat of the second
        // keyword raises it by one, and 3 is the highest level it reaches. A repeat at level 3
        // produces a message statement instead of a further increase.
        if (allowFill && evpy(StringDecoder2.GetString(1580647224)))
        {
            fpez((BorderSpec)1);
            while (evpy(StringDecoder2.GetString(1580665441)))
            {
                if (fpey() != (BorderSpec)3)
                {
                    BorderSpec order = fpey();

                    fpez((BorderSpec)((int)order + 1));
                }
                else
                {
                    fpeg().BeginStatement(StringDecoder2.GetString(1579599263)).cgvz(StringDecoder2.GetString(1579599295));

                    fpeg().AddLine(StringDecoder2.GetString(1579598918), true);

                    fpeg().FinishStatement();
                }
            }
            AttachFraction(fraction);
            return false;
        }
        // start keeps the integer part scanned so far. fpga() then fetches the next token, which
        // decides between a unit keyword and a quantity token.
        start = fpeo();
        fpga();
        // A token outside kinds 68..89 is pushed back with PushValue so the keyword tests below
        // can match it. A token inside the range is taken as the multiplier instead.
        if ((int)SourceReader.fpgs < 68 || (int)SourceReader.fpgs > 89)
        {
            fpeg().PushValue(SourceReader.fpgv);
        }
        else
        {
            if (mathUnits)
            {
                // In math units the quantity is requested at level 3. When fpeu() reports level 2
                // or above, fpeq().offset is taken and fper is cleared. A result at any level
                // other than 3 calls evpz().
                __n3454f47f7ca167903676fc1b((OperandKind2)3, false);
                if ((int)fpeu() >= 2)
                {
                    fpep(fpeq().offset);
                    fper(null);
                }
                if (fpeu() != (OperandKind2)3)
                {
                    evpz();
                }
            }
            else
            {
                __n3454f47f7ca167903676fc1b((OperandKind2)1, false);
            }
            value = fpeo();
            // value is used twice: once as the multiplier of start and once scaled by
            // fraction/65536. This gives start.fraction × value in the same integer-plus-fraction
            // split.
            fpep(FixedPointMath.MultiplyAddChecked(start, value, FixedPointMath.ScaleAndDivide(value, fraction, 65536, ref evof, ref evog), ref evof));
            return true;
        }
        if (!mathUnits)
        {
            // fontMeasure is 1 for the first keyword, 2 for the second and 0 for neither. It
            // chooses between the bdng() and bdnf() measures of the source of font ddfo().
            fontMeasure = evpy(StringDecoder2.GetString(1580722358)) ? 1 : evpy(StringDecoder2.GetString(1580723017)) ? 2 : 0;
            if (fontMeasure > 0)
            {
                value = fontMeasure == 1 ? fpeg().GetFormatter().grhp(fpeg().ddfo()).GetSource().bdng() : fpeg().GetFormatter().grhp(fpeg().ddfo()).GetSource().bdnf();
                fpep(FixedPointMath.MultiplyAddChecked(start, value, FixedPointMath.ScaleAndDivide(value, fraction, 65536, ref evof, ref evog), ref evof));
                evql();
                return true;
            }
        }
        // In math units, only one keyword is accepted past this point. If it is missing, a
        // four-line message is emitted, and the number is still finished with its fraction and no
        // conversion.
        if (mathUnits)
        {
            if (!evpy(StringDecoder2.GetString(1580564892)))
            {
                fpeg().BeginStatement(StringDecoder2.GetString(1579599263)).cgvz(StringDecoder2.GetString(1579598968));

                fpeg().AddLine(StringDecoder2.GetString(1579598853), true).AddLine(StringDecoder2.GetString(1579598902), false).AddLine(StringDecoder2.GetString(1579599096), false).AddLine(StringDecoder2.GetString(1579599037), false);

                fpeg().FinishStatement();
            }
            AttachFraction(fraction);
            return false;
        }
        // After this keyword the value is rescaled by 1000 / GetCounterSlot18() unless the slot
        // holds 1000. For example, with slot 2000, fraction 32768 and evog 0, the new fraction is
        // 1000·32768/2000 = 16384. No whole unit is carried, and 16384 stays as the fraction.
        if (evpy(StringDecoder2.GetString(1580669102)))
        {
            if (!fpeh())
            {
                fpeg().CheckIndentChange();
            }
            if (fpeg().GetCounterSlot18() != 1000)
            {
                fpep(FixedPointMath.ScaleAndDivide(fpeo(), 1000, fpeg().GetCounterSlot18(), ref evof, ref evog));
                // evog is filled by ScaleAndDivide through ref, and it enters the fraction's
                // numerator multiplied by 65536. Anything at or above 65536 is carried into the
                // integer part on the next line, and the % keeps the rest in 0..65535.
                fraction = (1000 * fraction + 65536 * evog) / fpeg().GetCounterSlot18();
                fpep(fpeo() + fraction / 65536);
                fraction %= 65536;
            }
        }
        // This keyword, or an impliedUnit equal to it, means the number is already in the target
        // unit. The fraction is attached unchanged.
        if (evpy(StringDecoder2.GetString(1580709982)) || impliedUnit == StringDecoder2.GetString(1580709982))
        {
            AttachFraction(fraction);
            return false;
        }
        // Each keyword selects a numerator/denominator ratio, and the ratio is applied below to
        // the integer part and then to the fraction.
        if (evpy(StringDecoder2.GetString(1580723035)))
        {
            numerator = 7227;
            denominator = 100;
        }
        else if (evpy(StringDecoder2.GetString(1580723068)))
        {
            numerator = 12;
            denominator = 1;
        }
        else if (evpy(StringDecoder2.GetString(1580723026)))
        {
            numerator = 7227;
            denominator = 254;
        }
        else if (evpy(StringDecoder2.GetString(1580723045)))
        {
            numerator = 7227;
            denominator = 2540;
        }
        else if (evpy(StringDecoder2.GetString(1579599721)))
        {
            numerator = 7227;
            denominator = 7200;
        }
        else if (evpy(StringDecoder2.GetString(1580441663)))
        {
            numerator = 1238;
            denominator = 1157;
        }
        else if (evpy(StringDecoder2.GetString(1581238993)))
        {
            numerator = 14856;
            denominator = 1157;
        }
        else if (evpy(StringDecoder2.GetString(1580862485)))
        {
            // This keyword returns at once, with no scaling and no call to AttachFraction.
            return false;
        }
        else
        {
            // No known unit matched, so a six-line message statement is emitted. The number is
            // then finished as if it needed no conversion.
            fpeg().BeginStatement(StringDecoder2.GetString(1579599263)).cgvz(StringDecoder2.GetString(1579599712));

            fpeg().AddLine(StringDecoder2.GetString(1579599629), true).AddLine(StringDecoder2.GetString(1579599669), false).AddLine(StringDecoder2.GetString(1579599868), false).AddLine(StringDecoder2.GetString(1579598902), false).AddLine(StringDecoder2.GetString(1579599096), false).AddLine(StringDecoder2.GetString(1579599037), false);

            fpeg().FinishStatement();

            AttachFraction(fraction);
            return false;
        }
        // Worked case for 7227/100 with fraction 32768 and evog 0: the fraction becomes
        // 7227·32768/100 = 2368143. That adds 2368143/65536 = 36 to the integer part and leaves
        // 2368143 % 65536 = 8847 as the new fraction.
        fpep(FixedPointMath.ScaleAndDivide(fpeo(), numerator, denominator, ref evof, ref evog));
        fraction = (numerator * fraction + 65536 * evog) / denominator;
        fpep(fpeo() + fraction / 65536);
        fraction %= 65536;
        AttachFraction(fraction);
        return false;
    }

    /// <summary>
    /// Packs the integer part from fpeo() and fraction into integer·65536 + fraction and passes the
    /// result to fpep. Integer parts of 16384 or more would give at least 2^30, so evof is set
    /// instead and the value is left as it was. Example: integer 3 with fraction 32768 gives
    /// 3·65536 + 32768 = 229376.
    /// </summary>
    private void AttachFraction(int fraction)
    {
        if (fpeo() >= 16384)
        {
            evof = true;
        }
        else
        {
            fpep(fpeo() * 65536 + fraction);
        }
    }

    /// <summary>
    /// Builds a TextPlacement from a width plus optional stretch and shrink parts, each with its
    /// own BorderSpec order, and hands it to fper. Level 3 selects math units. The sign read by
    /// evqk() is applied differently on the two paths. For a quantity token it is passed to
    /// __n3454f47f7ca167903676fc1b. For a literal number the width is negated after scanning.
    /// </summary>
    protected void ScanGlue(OperandKind2 level)
    {
        bool mathUnits = level == (OperandKind2)3;
        bool negative = evqk();

        if ((int)SourceReader.fpgs >= 68 && (int)SourceReader.fpgs <= 89)
        {
            __n3454f47f7ca167903676fc1b(level, negative);
            // The quantity already has a level of 2 or more, so it is used as it stands and no
            // TextPlacement is built. A level that differs from the requested one goes through
            // evpz() first.
            if ((int)fpeu() >= 2)
            {
                if (fpeu() != level)
                {
                    evpz();
                }
                return;
            }
            // A level-0 quantity still needs a unit, so evqn is called with the third flag set. A
            // level-1 quantity is accepted as a width unless math units were requested.
            if (fpeu() == (OperandKind2)0)
            {
                evqn(mathUnits, false, true, string.Empty);
            }
            else if (level == (OperandKind2)3)
            {
                evpz();
            }
        }
        else
        {
            // The token is put back before evqn so that it is re-read as the start of a number.
            fpeg().PushValue(SourceReader.fpgv);

            evqn(mathUnits, false, false, string.Empty);
            if (negative)
            {
                fpep(-fpeo());
            }
        }
        int width = fpeo();
        int stretch = 0;
        int shrink = 0;
        BorderSpec stretchOrder = (BorderSpec)0, shrinkOrder = (BorderSpec)0;
        // Stretch and shrink are optional and are tested in this fixed order. Each is scanned with
        // the second evqn flag set, and the order it reached is read back from fpey().
        if (evpy(StringDecoder2.GetString(1580579365)))
        {
            evqn(mathUnits, true, false, string.Empty);
            stretch = fpeo();

            stretchOrder = fpey();
        }
        if (evpy(StringDecoder2.GetString(1580564688)))
        {
            evqn(mathUnits, true, false, string.Empty);
            shrink = fpeo();

            shrinkOrder = fpey();
        }
        fper(new TextPlacement(width, stretch, stretchOrder, shrink, shrinkOrder));
    }

    /// <summary>
    /// Starts from default sizes when setDefaults is set. With token kind 35 only alka gets 26214.
    /// Any other kind sets Start to 26214 and Length to 0, and alka keeps its initial value. The
    /// loop then accepts the three keywords in any order and any number of times. Each match scans
    /// a value with evqm(), and a later match overwrites an earlier one. Scanning stops at the
    /// first token that matches none of them.
    /// </summary>
    protected RangeOperand ScanRuleSpec(bool setDefaults)
    {
        RangeOperand rule = new RangeOperand();
        if (setDefaults)
        {
            if (SourceReader.fpgs == (TokenKind3)35)
            {
                rule.alka = 26214;
            }
            else
            {
                rule.Start = 26214;
                rule.Length = 0;
            }
        }
        for (; ; )
        {
            if (evpy(StringDecoder2.GetString(1580724628)))
            {
                evqm();
                rule.alka = fpeo();
            }
            else if (evpy(StringDecoder2.GetString(1580725828)))
            {
                evqm();
                rule.Start = fpeo();
            }
            else if (evpy(StringDecoder2.GetString(1579599806)))
            {
                evqm();
                rule.Length = fpeo();
            }
            else
            {
                break;
            }
        }
        return rule;
    }

    /// <summary>
    /// Maps slot 1, 2 and 3 to alka, Start and Length. Any other slot value leaves the node
    /// untouched.
    /// </summary>
    private static void SetDimension(BaseNode node, SlotIndex slot, int value)
    {
        switch (slot)
        {
            case (SlotIndex)1:
                node.alka = value;
                break;
            case (SlotIndex)2:
                node.Start = value;
                break;
            case (SlotIndex)3:
                node.Length = value;
                break;
        }
    }

    /// <summary>
    /// Converts each character into one token value. A space becomes 2592 and any other character c
    /// becomes 3072 + c. For example, "a b" gives [3169, 2592, 3170]. An empty string gives an
    /// empty list.
    /// </summary>
    protected static System.Collections.Generic.List<int> ToTokenList(string text)
    {
        System.Collections.Generic.List<int> tokens = new System.Collections.Generic.List<int>();
        for (int index = 0; index < text.Length; index++)
        {
            tokens.Add(text[index] == ' ' ? 2592 : 3072 + text[index]);
        }
        return tokens;
    }

    /// <summary>
    /// Produces the token form of the next quantity. Level 4 yields a single token, 4095 + fpeo().
    /// A higher level with a non-null fpes() yields a new list holding its items. Every other
    /// result is printed into the writer buffer with Indentation temporarily set to 21, and the
    /// printed text is then converted with ToTokenList. A level above 4 with a null fpes() matches
    /// no case in the switch and so yields an empty list.
    /// </summary>
    protected virtual System.Collections.Generic.List<int> ExpandTheValue()
    {
        fpfw();

        __n3454f47f7ca167903676fc1b((OperandKind2)5, false);
        if ((int)fpeu() >= 4)
        {
            if (fpeu() == (OperandKind2)4)
            {
                return new System.Collections.Generic.List<int>(new int[] { 4095 + fpeo() });
            }

            if (fpes() != null)
            {
                return new System.Collections.Generic.List<int>(fpes());
            }
        }
        OutputMode savedMode = fpeg().Indentation;

        fpeg().Indentation = (OutputMode)21;

        // The buffer is emptied before printing so that only this value is converted.
        fpeg().GetWriter().cgvw().Length = 0;

        switch (fpeu())
        {
            case (OperandKind2)0:
                fpeg().GetWriter().cgwf(fpeo());
                break;
            case (OperandKind2)1:
                fpeg().GetWriter().cgwo(fpeo()).cgvz(StringDecoder2.GetString(1580709982));
                break;
            case (OperandKind2)2:
                fpeq().Apply(fpeg().GetWriter(), StringDecoder2.GetString(1580709982));
                break;
            case (OperandKind2)3:
                fpeq().Apply(fpeg().GetWriter(), StringDecoder2.GetString(1580564892));
                break;
        }
        // Indentation is restored before conversion. The finally block empties the buffer only
        // after ToString has captured its text, so the buffer is not left holding this value.
        fpeg().Indentation = savedMode;
        try
        {
            return ToTokenList(fpeg().GetWriter().cgvw().ToString());
        }
        finally
        {
            fpeg().GetWriter().cgvw().Length = 0;
        }
    }

    /// <summary>
    /// Queues the expansion under ActionCode 4, the same code ConvertToTokens uses.
    /// </summary>
    private void InsertTheValue()
    {
        fpeg().QueueItems(ExpandTheValue(), (ActionCode)4);
    }

    /// <summary>
    /// Collects a brace-delimited token list into evng and returns the index of its last entry. For
    /// a macro definition, the parameter part is read first up to the opening brace, with up to
    /// nine parameters. Their expected numbers 3121..3129 are the values ToTokenList gives for
    /// '1'..'9'. The body is then read with a depth counter. When expand is set, expandable tokens
    /// are processed or spliced in before each body token is stored.
    /// </summary>
    protected int ScanTokenList(bool macroDefinition, bool expand)
    {
        fpdt = (OperandKind)(macroDefinition ? 2 : 5);
        fpdu = SourceReader.fpgu;

        evng = new System.Collections.Generic.List<int>();

        // lastParameter holds the highest parameter number accepted so far. 3120 means none, and
        // the body later accepts references only in 3121..lastParameter.
        int lastParameter = 3120;
        int closingBrace = 0;

        if (macroDefinition)
        {
            bool reachedBrace;
            for (; ; )
            {
                fpfu();
                // A token below 768 ends the parameter part. The 3584 marker is added after the
                // loop.
                if (SourceReader.fpgv < 768)
                {
                    reachedBrace = true;
                    break;
                }
                if (SourceReader.fpgs == (TokenKind3)6)
                {
                    // parameterToken combines 3328 with the character of the parameter-marking
                    // token. The stored entry replaces the following number token, so each
                    // parameter adds one entry to evng.
                    int parameterToken = 3328 + SourceReader.fpgt;
                    fpfu();
                    // A kind-1 token right after the parameter marker ends the parameter part
                    // early. That token is stored before the 3584 marker and is kept in
                    // closingBrace so FinishTokenList appends it again after the body.
                    if (SourceReader.fpgs == (TokenKind3)1)
                    {
                        closingBrace = SourceReader.fpgv;

                        evng.Add(SourceReader.fpgv);

                        evng.Add(3584);

                        reachedBrace = false;
                        break;
                    }
                    // A tenth parameter only produces a message. lastParameter stays at 3129 and
                    // the raw token is stored.
                    if (lastParameter == 3129)
                    {
                        fpeg().BeginStatement(StringDecoder2.GetString(1579599794));

                        fpeg().AddLine(StringDecoder2.GetString(1579599467), true);

                        fpeg().FinishStatement();
                    }
                    else
                    {
                        lastParameter++;
                        // Parameters must be numbered consecutively. Any other number produces a
                        // message and pushes the token back, but the entry is still stored as
                        // parameterToken.
                        if (SourceReader.fpgv != lastParameter)
                        {
                            fpeg().BeginStatement(StringDecoder2.GetString(1579599383));

                            fpeg().AddLine(StringDecoder2.GetString(1579599559), true).AddLine(StringDecoder2.GetString(1579599495), false);

                            fpeg().PushValueLine(SourceReader.fpgv);
                        }
                        SourceReader.fpgv = parameterToken;
                    }
                }

                evng.Add(SourceReader.fpgv);
            }
            if (reachedBrace)
            {
                evng.Add(3584);
                // A kind-2 token here means the list closed without a body. The buffer limit is
                // raised by one around the message, and the list is finished at once.
                if (SourceReader.fpgs == (TokenKind3)2)
                {
                    fpeg().BeginStatement(StringDecoder2.GetString(1579613987));

                    ScriptDecompiler decompiler = fpeg();
                    int limit = decompiler.GetBufferLimit();
                    decompiler.SetBufferLimit(limit + 1);
                    fpeg().AddLine(StringDecoder2.GetString(1579599547), true).AddLine(StringDecoder2.GetString(1579598196), false);

                    fpeg().FinishStatement();

                    return FinishTokenList(closingBrace);
                }
            }
        }
        else
        {
            evpw();
        }
        // depth counts tokens below 768: kinds 0 and 1 open a level and the rest close one. The
        // list ends when depth returns to 0, and that final token is not stored.
        int depth = 1;
        for (; ; )
        {
            if (expand)
            {
                for (; ; )
                {
                    fpfj();
                    // When ShouldStop() holds, a token of kind 111 or above is turned into kind 0
                    // with character 257. It then leaves the expansion loop, because only kinds
                    // above 100 stay in it.
                    if ((int)SourceReader.fpgs >= 111 && ShouldStop())
                    {
                        SourceReader.fpgs = (TokenKind3)0;
                        SourceReader.fpgt = '\u0101';
                    }
                    if ((int)SourceReader.fpgs <= 100)
                    {
                        break;
                    }
                    // Kind 109 has its value expanded and spliced into evng directly. Other
                    // expandable kinds go through OnTextToken().
                    if (SourceReader.fpgs != (TokenKind3)109)
                    {
                        OnTextToken();
                    }
                    else
                    {
                        System.Collections.Generic.List<int> expansion = ExpandTheValue();
                        if (expansion != null)
                        {
                            evng.AddRange(expansion);
                        }
                    }
                }
                fpfx();
            }
            else
            {
                fpfu();
            }
            if (SourceReader.fpgv < 768)
            {
                if ((int)SourceReader.fpgs < 2)
                {
                    depth++;
                }
                else
                {
                    depth--;
                    if (depth == 0)
                    {
                        return FinishTokenList(closingBrace);
                    }
                }
            }
            else if (SourceReader.fpgs == (TokenKind3)6 & macroDefinition)
            {
                int hashToken = SourceReader.fpgv;

                if (expand)
                {
                    fpfw();
                }
                else
                {
                    fpfu();
                }
                if (SourceReader.fpgs != (TokenKind3)6)
                {
                    if (SourceReader.fpgv <= 3120 || SourceReader.fpgv > lastParameter)
                    {
                        fpeg().BeginStatement(StringDecoder2.GetString(1579598118)).cgxd(fpdu);

                        fpeg().AddLine(StringDecoder2.GetString(1579598289), true).AddLine(StringDecoder2.GetString(1579598209), false).AddLine(StringDecoder2.GetString(1579597894), false);

                        fpeg().PushValueLine(SourceReader.fpgv);

                        SourceReader.fpgv = hashToken;
                    }
                    else
                    {
                        SourceReader.fpgv = 1232 + SourceReader.fpgt;
                    }
                }
            }
            evng.Add(SourceReader.fpgv);
        }
    }

    /// <summary>
    /// Clears fpdt and appends the early closing token saved by ScanTokenList, if any. Returns
    /// evng.Count - 1, the index of the last stored token, which is -1 when nothing was stored.
    /// </summary>
    private int FinishTokenList(int closingBrace)
    {
        fpdt = (OperandKind)0;
        if (closingBrace != 0)
        {
            evng.Add(closingBrace);
        }
        return evng.Count - 1;
    }

    /// <summary>
    /// Runs one conversion identified by the current character: PrepareConversion reads any
    /// operand, WriteConversion prints the result, and the printed text is queued as tokens under
    /// ActionCode 4. If PrepareConversion returns false, nothing is printed or queued. Unlike
    /// ExpandTheValue, the writer buffer is left holding the printed text.
    /// </summary>
    private void ConvertToTokens()
    {
        char code = SourceReader.fpgt;

        if (!PrepareConversion(code))
        {
            return;
        }
        OutputMode savedMode = fpeg().Indentation;

        fpeg().Indentation = (OutputMode)21;

        fpeg().GetWriter().cgvw().Length = 0;

        WriteConversion(code);

        fpeg().Indentation = savedMode;

        fpeg().QueueItems(ToTokenList(fpeg().GetWriter().cgvw().ToString()), (ActionCode)4);
    }

    /// <summary>
    /// Reads the operand each conversion code needs before output is redirected. WriteConversion's
    /// case for the same code relies on it. Codes without a case need no operand. This
    /// implementation returns true for every code, so only an override can stop the conversion.
    /// </summary>
    protected virtual bool PrepareConversion(char code)
    {
        switch ((int)code)
        {
            case 0:
            case 1:
                evqj();
                break;
            case 2:
            case 3:
                // fpdt is cleared only while the single token is read and is then restored, so the
                // surrounding scan mode is kept.
                OperandKind savedKind = fpdt;
                fpdt = (OperandKind)0;
                fpfu();
                fpdt = savedKind;
                break;
            case 4:
                ScanFontIdentifier();
                break;
            // For code 33 the header block is written only when cgvb() is empty, so that case 33
            // of WriteConversion has text to copy.
            case 33:
                if (string.IsNullOrEmpty(fpeg().GetWriter().cgvb()))
                {
                    fpeg().WriteHeaderBlock();
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Prints the operand prepared by PrepareConversion for the same code. Codes without a case
    /// print nothing, and ConvertToTokens then queues an empty list.
    /// </summary>
    protected virtual void WriteConversion(char code)
    {
        switch ((int)code)
        {
            case 0:
                fpeg().GetWriter().cgwf(fpeo());
                break;
            case 1:
                fpeg().GetWriter().cgwi(fpeo());
                break;
            case 2:
                // A non-zero fpgu is printed with cgxd. Otherwise the single character fpgt is
                // printed.
                if (SourceReader.fpgu != 0)
                {
                    fpeg().GetWriter().cgxd(SourceReader.fpgu);
                }
                else
                {
                    fpeg().GetWriter().cgvy(SourceReader.fpgt);
                }
                break;
            case 3:
                DumpOperand();
                break;
            case 4:
                SourceCursor font = fpeg().GetFormatter().grhp(fpeo());
                fpeg().GetWriter().cgvz(font.GetLabel());

                // The font's label is always printed. The bdms() value and a suffix are added only
                // when it differs from bdmu().
                if (font.GetSource().bdms() != font.GetSource().bdmu())
                {
                    fpeg().GetWriter().cgvz(StringDecoder2.GetString(1580706712)).cgwo(font.GetSource().bdms()).cgvz(StringDecoder2.GetString(1580709982));
                }
                break;
            case 33:
                fpeg().GetWriter().cgvz(fpeg().GetWriter().cgvb());
                break;
        }
    }

    /// <summary>
    /// Reads one line from input stream stream, or from the terminal path when stream is outside
    /// 0..15 (index 16), into evng after a leading 3584 marker. The line is passed to fpet. The
    /// buffer limit is held at 1000000 while lines are read, and the do loop repeats the read while
    /// it differs after CloseFrame. The caller's limit is restored at the end.
    /// </summary>
    private void ReadLineTokens(int stream, int controlSequence, int mode)
    {
        fpdt = (OperandKind)2;

        fpdu = controlSequence;
        evng = new System.Collections.Generic.List<int>();
        evng.Add(3584);

        int streamIndex = stream < 0 || stream > 15 ? 16 : stream;
        int savedLimit = fpeg().GetBufferLimit();

        fpeg().SetBufferLimit(1000000);
        ReaderState state;
        do
        {
            fpeg().OpenBlock();
            fpeg().SetFrameSource(null);
            fpeg().SetFrameState(streamIndex + 1);

            // Streams that are not open, or are in state 2, read through TryReadString. A
            // non-negative stream first writes controlSequence to cgvv() and reads with a prompt
            // string. It then sets stream to -1, so repeated passes use the empty prompt. When
            // Phase is 1 or lower, FailWith is called.
            if (!fpeg().GetWriter().cgva().TryGetValue(streamIndex, out state) || state == (ReaderState)2)
            {
                if ((int)fpeg().Phase <= 1)
                {
                    fpeg().FailWith(StringDecoder2.GetString(1579597825));
                }
                if (stream < 0)
                {
                    fpeg().TryReadString(string.Empty);
                }
                else
                {
                    fpeg().GetWriter().cgvv().cgxd(controlSequence);

                    fpeg().TryReadString(StringDecoder2.GetString(1580636868));
                    stream = -1;
                }
            }
            else if (state == (ReaderState)1)
            {
                if (fpeg().TryReadLine((System.IO.TextReader)fpeg().GetWriter().cguz()[streamIndex], false))
                {
                    fpeg().GetWriter().cgva()[streamIndex] = (ReaderState)0;
                }
                else
                {
                    fpeg().GetWriter().cgvj((System.IO.TextReader)fpeg().GetWriter().cguz()[streamIndex]);

                    fpeg().GetWriter().cgva()[streamIndex] = (ReaderState)2;
                }
            }
            else if (!fpeg().TryReadLine((System.IO.TextReader)fpeg().GetWriter().cguz()[streamIndex], true))
            {
                fpeg().GetWriter().cgvj((System.IO.TextReader)fpeg().GetWriter().cguz()[streamIndex]);

                fpeg().GetWriter().cgva()[streamIndex] = (ReaderState)2;
                if (fpeg().GetBufferLimit() != 1000000)
                {
                    __n258edbb51b6396fb2838bc87();

                    fpeg().BeginStatement(StringDecoder2.GetString(1579598025)).cgwc(StringDecoder2.GetString(1581228054));

                    fpeg().AddLine(StringDecoder2.GetString(1579598032), true);

                    fpeg().SetBufferLimit(1000000);

                    fpeg().FinishStatement();
                }
            }
            fpeg().SetFrameEnd(fpeg().GetCurrentLineData().aonx());
            // When fpej() holds, the frame end is moved back by one. Otherwise AppendDefaultLine()
            // is called instead.
            if (fpej())
            {
                ScriptDecompiler decompiler = fpeg();
                int frameEnd = decompiler.GetFrameEnd();
                decompiler.SetFrameEnd(frameEnd - 1);
            }
            else
            {
                fpeg().AppendDefaultLine();
            }
            fpeg().SetFrameLimit(0);
            fpeg().SetFrameType((InputFlag)33);
            if (mode == 1)
            {
                OnExitBlock();
            }
            for (; ; )
            {
                fpfu();
                if (SourceReader.fpgv == 0)
                {
                    break;
                }
                // If the buffer limit dropped during this line, the rest of the line is read up to
                // the 0 token and discarded. The limit is then reset so the do loop does not
                // repeat.
                if (fpeg().GetBufferLimit() < 1000000)
                {
                    do
                    {
                        fpfu();
                    } while (SourceReader.fpgv != 0);
                    fpeg().SetBufferLimit(1000000);
                    break;
                }
                evng.Add(SourceReader.fpgv);
            }
            fpeg().CloseFrame();
        } while (fpeg().GetBufferLimit() != 1000000);
        fpet(evng);
        fpdt = (OperandKind)0;
        fpeg().SetBufferLimit(savedLimit);
    }

    /// <summary>
    /// Skips tokens until a kind-106 token at nesting level 0, with fpdt set to 1 for the duration.
    /// Kind 105 opens a level. A nested kind-106 closes one only when its character is 2, so other
    /// kind-106 tokens inside a nested level are passed over. The character of the kind-106 token
    /// that stops the skip is left in SourceReader.fpgt for callers to inspect.
    /// </summary>
    private void PassText()
    {
        OperandKind savedKind = fpdt;
        fpdt = (OperandKind)1;

        int level = 0;
        fpeg().SetDepthSaved(fpeg().CurrentLine);
        for (; ; )
        {
            fpfj();
            if (SourceReader.fpgs == (TokenKind3)105)
            {
                level++;
            }
            else if (SourceReader.fpgs == (TokenKind3)106)
            {
                if (level == 0)
                {
                    break;
                }
                if (SourceReader.fpgt == 2)
                {
                    level--;
                }
            }
        }
        fpdt = savedKind;
        OnFlag(true);
    }

    /// <summary>
    /// Sets limit on the scope entry for condition. When condition is not the top scope, the kind
    /// is set on the entry that comes just before it in ListScopes order. For scopes [A, B, C] and
    /// condition C, B gets the new kind.
    /// </summary>
    private void ChangeIfLimit(SizeClass limit, SpanInfo3 condition)
    {
        if (object.ReferenceEquals(condition, fpeg().PeekScope()))
        {
            fpeg().SetScopeItem(limit);
        }
        else
        {
            System.Collections.Generic.List<SpanInfo3> scopes = fpeg().ListScopes();
            int index = 0;
            for (; ; )
            {
                SpanInfo3 current = index < scopes.Count ? scopes[index] : null;
                if (current == null)
                {
                    fpeg().WriteCallStatement(StringDecoder2.GetString(1580222593));
                }
                SpanInfo3 next = index + 1 < scopes.Count ? scopes[index + 1] : null;
                if (object.ReferenceEquals(next, condition))
                {
                    current.SetKind(limit);

                    break;
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Computes result for test code test. A return of true tells ConditionalCommand to act on
    /// result. Case 16 returns false after it has skipped text itself. Codes above 16 are passed to
    /// VisitItem.
    /// </summary>
    protected bool EvaluateCondition(SpanInfo3 condition, int test, ref bool result)
    {
        switch (test)
        {
            case 0:
            case 1:
            {
                TokenKind3 firstKind;
                int firstChar;
                ReadConditionToken();
                // A token of kind above 13, or with a character above 255, is compared as kind 0
                // with character 256. Two such tokens therefore compare equal under both test 0
                // and test 1.
                if ((int)SourceReader.fpgs > 13 || SourceReader.fpgt > 255)
                {
                    firstKind = (TokenKind3)0;
                    firstChar = 256;
                }
                else
                {
                    firstKind = SourceReader.fpgs;
                    firstChar = SourceReader.fpgt;
                }
                ReadConditionToken();
                if ((int)SourceReader.fpgs > 13 || SourceReader.fpgt > 255)
                {
                    SourceReader.fpgs = (TokenKind3)0;

                    SourceReader.fpgt = '\u0100';
                }
                result = test == 0 ? firstChar == SourceReader.fpgt : firstKind == SourceReader.fpgs;
                return true;
            }
            case 2:
            case 3:
            {
                if (test == 2)
                {
                    evqj();
                }
                else
                {
                    evqm();
                }
                int left = fpeo();
                fpga();

                char relation;
                // Relation tokens are 3132..3134, which % 256 gives '<', '=' and '>'. For example,
                // 3133 % 256 = 61, which is '='. Any other token produces a message, is pushed
                // back with PushValueLine, and the comparison uses '='.
                if (SourceReader.fpgv >= 3132 && SourceReader.fpgv <= 3134)
                {
                    relation = (char)(SourceReader.fpgv % 256);
                }
                else
                {
                    fpeg().BeginStatement(StringDecoder2.GetString(1579597960)).cgxi((TokenKind3)105, test, (System.Collections.Generic.List<int>)null);
                    fpeg().AddLine(StringDecoder2.GetString(1579597998), true);
                    fpeg().PushValueLine(SourceReader.fpgv);
                    relation = '=';
                }
                // The right operand is scanned with the same routine as the left one: evqj for
                // test 2 and evqm for test 3.
                if (test == 2)
                {
                    evqj();
                }
                else
                {
                    evqm();
                }
                switch (relation)
                {
                    case '<':
                        result = left < fpeo();
                        break;
                    case '=':
                        result = left == fpeo();
                        break;
                    case '>':
                        result = left > fpeo();
                        break;
                }
                return true;
            }
            case 4:
                evqj();

                result = FixedPointMath.IsOdd(fpeo());
                return true;
            case 5:
                result = System.Math.Abs(evnd.Depth) == 1;
                return true;
            case 6:
                result = System.Math.Abs(evnd.Depth) == 102;
                return true;
            case 7:
                result = System.Math.Abs(evnd.Depth) == 203;
                return true;
            case 8:
                result = evnd.Depth < 0;
                return true;
            case 9:
            case 10:
            case 11:
            {
                evqe();
                // Test 9 is true for a null cell. Tests 10 and 11 are false for a null cell, and
                // otherwise compare dher() with 0 and 1.
                BaseNode box = ReadCurrentCell();
                if (test == 9)
                {
                    result = box == null;
                }
                else if (box == null)
                {
                    result = false;
                }
                else if (test == 10)
                {
                    result = box.dher() == (NodeKind13)0;
                }
                else
                {
                    result = box.dher() == (NodeKind13)1;
                }
                return true;
            }
            case 12:
            {
                // Test 12 reads two tokens without expansion, with fpdt cleared. Tokens of
                // different kinds are unequal. Kinds below 111 compare by character. Higher kinds
                // compare the second token's fpgx list with the items stored for the first token's
                // fpgu: the same list object is equal, and otherwise lengths and every element
                // must match.
                OperandKind savedKind = fpdt;
                fpdt = (OperandKind)0;
                fpfj();
                int firstCommand = SourceReader.fpgu;
                TokenKind3 firstKind = SourceReader.fpgs;
                char firstChar = SourceReader.fpgt;
                fpfj();
                if (SourceReader.fpgs != firstKind)
                {
                    result = false;
                }
                else if ((int)SourceReader.fpgs < 111)
                {
                    result = SourceReader.fpgt == firstChar;
                }
                else
                {
                    System.Collections.Generic.List<int> first = SourceReader.fpgx;
                    System.Collections.Generic.List<int> second = ((IntListValue)fpeg().ddgj(firstCommand)).GetItems();
                    if (object.ReferenceEquals(first, second))
                    {
                        result = true;
                    }
                    else
                    {
                        result = true;
                        for (int index = 0; index < first.Count && index < second.Count; index++)
                        {
                            if (first[index] != second[index])
                            {
                                result = false;
                                break;
                            }
                        }
                        if (result && first.Count != second.Count)
                        {
                            result = false;
                        }
                    }
                }
                fpdt = savedKind;
                return true;
            }
            case 13:
            {
                evqg();
                ReaderState state;
                // Test 13 is true when the stream number has no entry in cgva() or is in state 2.
                result = !fpeg().GetWriter().cgva().TryGetValue(fpeo(), out state) || state == (ReaderState)2;
                return true;
            }
            case 14:
                result = true;
                return true;
            case 15:
                result = false;
                return true;
            case 16:
            {
                // Test 16 skips remaining branches of this conditional. Each PassText that stops
                // at this condition's scope with character 4 counts one branch. Any other stop at
                // this scope ends the conditional through FinishSkippedBranch. A count of 0 skips
                // nothing, while a negative count never reaches 0 by decrementing, so skipping
                // then lasts until the conditional ends.
                evqj();
                int remaining = fpeo();
                if (fpeg().GetCounterSlot37() > 1)
                {
                    fpeg().BeginIndent();

                    fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579598679)).cgwf(remaining).cgvy('}');

                    fpeg().EndIndent(false);
                }
                while (remaining != 0)
                {
                    PassText();

                    if (object.ReferenceEquals(fpeg().PeekScope(), condition))
                    {
                        if (SourceReader.fpgt == 4)
                        {
                            remaining--;
                            continue;
                        }
                        FinishSkippedBranch();
                        return false;
                    }

                    // A stop inside a scope other than this condition with character 2 pops that
                    // scope before skipping goes on.
                    if (SourceReader.fpgt == 2)
                    {
                        fpeg().PopScope();
                    }
                }
                ChangeIfLimit((SizeClass)4, condition);
                return false;
            }
            default:
                return VisitItem(condition, test, ref result);
        }
    }

    /// <summary>
    /// Pushes a scope for the conditional code in fpgt and evaluates it. When GetCounterSlot37()
    /// exceeds 1, the outcome is traced. A true result marks the scope with limit 3. A false result
    /// skips text until this scope's branch ends: a stop with character 4 produces a message and
    /// skipping goes on, while any other stop finishes through FinishSkippedBranch.
    /// </summary>
    private void ConditionalCommand()
    {
        OnFlag(fpeg().GetCounterSlot37() <= 1);

        fpeg().PushScope(SourceReader.fpgt);

        SpanInfo3 condition = fpeg().PeekScope();
        int test = SourceReader.fpgt;

        bool result = false;
        if (!EvaluateCondition(condition, test, ref result))
        {
            return;
        }
        if (fpeg().GetCounterSlot37() > 1)
        {
            fpeg().BeginIndent();

            fpeg().GetWriter().cgvz(result ? StringDecoder2.GetString(1579598712) : StringDecoder2.GetString(1579598698));

            fpeg().EndIndent(false);
        }
        if (result)
        {
            ChangeIfLimit((SizeClass)3, condition);
        }
        else
        {
            for (; ; )
            {
                PassText();

                if (object.ReferenceEquals(fpeg().PeekScope(), condition))
                {
                    if (SourceReader.fpgt != 4)
                    {
                        FinishSkippedBranch();

                        break;
                    }

                    fpeg().BeginStatement(StringDecoder2.GetString(1579637272)).cgwc(StringDecoder2.GetString(1580631674));

                    fpeg().AddLine(StringDecoder2.GetString(1579598607), true);

                    fpeg().FinishStatement();
                }
                else if (SourceReader.fpgt == 2)
                {
                    fpeg().PopScope();
                }
            }
        }
    }

    /// <summary>
    /// A closing character of 2 removes the scope. Any other character keeps the scope open with
    /// item 2.
    /// </summary>
    private void FinishSkippedBranch()
    {
        if (SourceReader.fpgt == 2)
        {
            fpeg().PopScope();
        }
        else
        {
            fpeg().SetScopeItem((SizeClass)2);
        }
    }

    /// <summary>
    /// Kind 0 with character 257 is the same pair ScanTokenList assigns when ShouldStop() holds.
    /// Such a token is rewritten to kind 13, and its character is recovered by removing the 4095
    /// offset that ExpandTheValue adds and ddbm(). For example, 4160 with ddbm() 0 gives character
    /// 65.
    /// </summary>
    private void ReadConditionToken()
    {
        fpfw();
        if ((int)SourceReader.fpgs == 0 && SourceReader.fpgt == 257)
        {
            SourceReader.fpgs = (TokenKind3)13;
            SourceReader.fpgt = (char)(SourceReader.fpgv - 4095 - fpeg().ddbm());
        }
    }

    /// <summary>
    /// Compares the closing character with the current scope item. For example, item 3 with
    /// character 4 gives 4 &gt; 3, which is a message unless the item is 1, in which case
    /// EmitPair() is called. Item 4 with character 4 skips through PassText until character 2 and
    /// pops the scope. When the character is already 2, the scope is popped at once.
    /// </summary>
    private void HandleFiOrElse()
    {
        OnFlag(fpeg().GetCounterSlot37() <= 1);
        if (SourceReader.fpgt > (int)fpeg().GetScopeItem())
        {
            if (fpeg().GetScopeItem() == (SizeClass)1)
            {
                EmitPair();
            }
            else
            {
                fpeg().BeginStatement(StringDecoder2.GetString(1579637272)).cgxi((TokenKind3)106, (int)SourceReader.fpgt, (System.Collections.Generic.List<int>)null);

                fpeg().AddLine(StringDecoder2.GetString(1579598607), true);

                fpeg().FinishStatement();
            }
        }
        else
        {
            while (SourceReader.fpgt != 2)
            {
                PassText();
            }
            fpeg().PopScope();
        }
    }

    /// <summary>
    /// Passes a font number to fpep. Kind 88 uses ddfo(), kind 87 uses the token's character, and
    /// kind 86 adds a scanned number from evqg to its character and looks that up with ddhh. Any
    /// other token produces a message, is pushed back, and gives font 0.
    /// </summary>
    protected void ScanFontIdentifier()
    {
        fpga();
        int font;
        switch (SourceReader.fpgs)
        {
            case (TokenKind3)88:
                font = fpeg().ddfo();
                break;
            case (TokenKind3)87:
                font = SourceReader.fpgt;
                break;
            case (TokenKind3)86:
                char sizeBase = SourceReader.fpgt;
                evqg();

                font = fpeg().ddhh(sizeBase + fpeo());
                break;
            default:
                fpeg().BeginStatement(StringDecoder2.GetString(1579598648));

                fpeg().AddLine(StringDecoder2.GetString(1579598814), true).AddLine(StringDecoder2.GetString(1579598729), false);

                fpeg().PushValueLine(SourceReader.fpgv);
                font = 0;
                break;
        }
        fpep(font);
    }

    /// <summary>
    /// Finds the parameter index number in font font and returns the font. A valid index is passed
    /// to fpep. Index 0 or below, or an index past the end of a font below grho(), passes
    /// GetSourceLength() + 1 and reports the missing parameter. A font at or above grho() is
    /// extended with bdnx calls for the next index, each with 0, until GetSourceLength() reaches
    /// number. For example, length 7 and number 10 starts with bdnx(8, 0).
    /// </summary>
    private int FindFontDimen(bool writing)
    {
        evqj();
        int number = fpeo();

        ScanFontIdentifier();

        int font = fpeo();

        SourceCursor cursor = fpeg().GetFormatter().grhp(font);

        if (number <= 0)
        {
            fpep(cursor.GetSourceLength() + 1);

            ReportMissingFontParam(cursor.GetSourceLength(), fpeg().ddic(font));
        }
        else
        {
            // When writing to index 2, 3 or 4, any table style on the font is cleared first.
            if (writing && number >= 2 && number <= 4 && fpeg().GetFormatter().grhp(font).GetTableStyle() != null)
            {
                fpeg().GetFormatter().grhp(font).SetTableStyle(null);
            }
            if (number <= fpeg().GetFormatter().grhp(font).GetSourceLength())
            {
                fpep(number);
            }
            else if (font < fpeg().GetFormatter().grho())
            {
                fpep(cursor.GetSourceLength() + 1);

                ReportMissingFontParam(cursor.GetSourceLength(), fpeg().ddic(font));
            }
            else
            {
                do
                {
                    cursor.GetSource().bdnx(cursor.GetSourceLength() + 1, 0);
                } while (cursor.GetSourceLength() < number);

                fpep(cursor.GetSourceLength());
            }
        }
        return font;
    }

    /// <summary>
    /// Emits a message statement naming the font and the parameter value, with two added lines. It
    /// produces no value for the caller.
    /// </summary>
    private void ReportMissingFontParam(int parameter, string fontName)
    {
        fpeg().BeginStatement(StringDecoder2.GetString(1580667938)).cgwc(fontName).cgvz(StringDecoder2.GetString(1579598776)).cgwf(parameter).cgvz(StringDecoder2.GetString(1579598411));

        fpeg().AddLine(StringDecoder2.GetString(1579598447), true).AddLine(StringDecoder2.GetString(1579598353), false);

        fpeg().FinishStatement();
    }
}
