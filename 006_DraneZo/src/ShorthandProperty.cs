internal sealed partial class ShorthandProperty : CodecBase
{
    // ********************************** Fields **********************************

    private static readonly Registry2<CssValue> g_sequenceTable;

    /// <summary>
    /// States of MatchSequence's machine; each step moves on according to whether the new value
    /// passes IsSpecAttr and which keyword it is.
    /// </summary>
    private enum ParseState
    {
        Start,
        AfterValue,
        Complete,
        AfterPair,
        AfterFirstKeyword,
        ExpectSecondKeyword,
        AfterCenter
    }

    /// <summary>
    /// Maps five looked-up strings to the five keyword values that MatchSequence and Reorder
    /// compare against.
    /// </summary>
    static ShorthandProperty()
    {
        g_sequenceTable = new Registry2<CssValue>();
        g_sequenceTable.guzc(StringTable5.Lookup(-844736838), Registry6.Defaults.emyw);
        g_sequenceTable.guzc(StringTable5.Lookup(-844727839), Registry6.Defaults.emyz);
        g_sequenceTable.guzc(StringTable5.Lookup(-844726658), Registry6.Defaults.emzd);
        g_sequenceTable.guzc(StringTable5.Lookup(-844748791), Registry6.Defaults.emzp);
        g_sequenceTable.guzc(StringTable5.Lookup(-844726677), Registry6.Defaults.emzq);
    }

    // ********************************** Methods **********************************

    public override string GetName()
    {
        return StringTable5.Lookup(-844703457);
    }

    public override ValueKind3 GetKind()
    {
        return (ValueKind3)25;
    }

    public override bool IsRepeatable()
    {
        return false;
    }

    /// <summary>
    /// The initial value is a two-item list holding emyg twice, the same two-entry shape Reorder
    /// produces for one or two values.
    /// </summary>
    public override CssValue CreateInitial()
    {
        ValueList attrs = new ValueList();

        attrs.hbeh(Registry6.Defaults.emyg);
        attrs.hbeh(Registry6.Defaults.emyg);

        return attrs;
    }

    public override Registry2<CssValue> GetSequenceTable()
    {
        return g_sequenceTable;
    }

    /// <summary>
    /// Each pass matches one value through the base codec, appends it to the list and checks its
    /// place; the loop follows the token chain until it runs out, and an out-of-place value throws.
    /// </summary>
    public override CssValue MatchSequence(Token4 currStyle, ParseContext parser)
    {
        ValueList attrs = new ValueList();

        ParseState state = ParseState.Start;

        // Record which group the first keyword came from, so ExpectSecondKeyword can reject a
        // second keyword from the same group.
        bool foundHorizontal = false;
        bool foundVertical = false;

        bool reuse = false;
        CssValue attr = null;

        do
        {
            if (reuse)
            {
                reuse = false;
            }
            else
            {
                attr = base.MatchSequence(currStyle, parser);
                attrs.hbeh(attr);
            }

            switch (state)
            {
                case ParseState.Start:
                    if (IsSpecAttr(attr))
                    {
                        // With keywords that pass IsSpecAttr, emyz then emzp goes Start to
                        // AfterCenter, then emzp is rechecked as ExpectSecondKeyword and, with
                        // foundVertical false, reaches AfterPair; any further keyword throws.
                        if (attr == (CssValue)Registry6.Defaults.emyz)
                        {
                            state = ParseState.AfterCenter;
                        }
                        else if (attr == (CssValue)Registry6.Defaults.emzp
                            || attr == (CssValue)Registry6.Defaults.emzq)
                        {
                            foundVertical = true;
                            state = ParseState.AfterFirstKeyword;
                        }
                        else if (attr == (CssValue)Registry6.Defaults.emyw
                            || attr == (CssValue)Registry6.Defaults.emzd)
                        {
                            foundHorizontal = true;
                            state = ParseState.AfterFirstKeyword;
                        }
                    }
                    else
                    {
                        state = ParseState.AfterValue;
                    }
                    break;

                case ParseState.AfterValue:
                    // After a non-keyword first value, a second value from the emyw/emzd group is
                    // rejected; anything else ends at Complete, so this path takes at most two
                    // values.
                    if (IsSpecAttr(attr))
                    {
                        if (attr == (CssValue)Registry6.Defaults.emyw
                            || attr == (CssValue)Registry6.Defaults.emzd)
                        {
                            throw ParseErrors.fapf(GetName());
                        }
                    }
                    state = ParseState.Complete;
                    break;

                case ParseState.Complete:
                    throw ParseErrors.fapf(GetName());

                case ParseState.AfterCenter:
                    if (IsSpecAttr(attr))
                    {
                        state = ParseState.ExpectSecondKeyword;
                        reuse = true;
                        // continue in a do-while jumps to the loop condition, skipping the token
                        // advance, so the same value is rechecked in the new state without being
                        // matched or appended again.
                        continue;
                    }
                    state = ParseState.Complete;
                    break;

                case ParseState.AfterFirstKeyword:
                    if (IsSpecAttr(attr))
                    {
                        state = ParseState.ExpectSecondKeyword;
                        reuse = true;
                        continue;
                    }
                    // A keyword followed by a plain value is rejected only when that value is last
                    // and the keyword set foundVertical; otherwise a second keyword must follow,
                    // so emyw, 10px, emzp is accepted.
                    if (currStyle.__n9974b8eb284b77717ada0960() == null && foundVertical)
                    {
                        throw ParseErrors.fapf(GetName());
                    }
                    state = ParseState.ExpectSecondKeyword;
                    break;

                case ParseState.ExpectSecondKeyword:
                    // The second keyword must come from the group the first did not set; emyz ends
                    // the sequence at Complete.
                    if (!IsSpecAttr(attr))
                    {
                        throw ParseErrors.fapf(GetName());
                    }
                    if (attr == (CssValue)Registry6.Defaults.emzp
                        || attr == (CssValue)Registry6.Defaults.emzq)
                    {
                        if (foundVertical)
                        {
                            throw ParseErrors.fapf(GetName());
                        }
                        state = ParseState.AfterPair;
                    }
                    else if (attr == (CssValue)Registry6.Defaults.emyw
                        || attr == (CssValue)Registry6.Defaults.emzd)
                    {
                        if (foundHorizontal)
                        {
                            throw ParseErrors.fapf(GetName());
                        }
                        state = ParseState.AfterPair;
                    }
                    else
                    {
                        state = ParseState.Complete;
                    }
                    break;

                case ParseState.AfterPair:
                    // After a keyword pair only one plain value may follow.
                    if (IsSpecAttr(attr))
                    {
                        throw ParseErrors.fapf(GetName());
                    }
                    state = ParseState.Complete;
                    break;
            }

            currStyle = currStyle.__n9974b8eb284b77717ada0960();
        }
        while (currStyle != null);

        return attrs;
    }

    public override CssValue Reorder(Element6 currStyle, ParseContext container,
        DataType2 htmlElement, CssStyleDeclaration rect, CssValue child, int counter)
    {
        // One or two values give a two-entry result; three or more give four entries.
        ValueList attrs = (ValueList)(object)child;

        CssValue[] newChild;

        if (attrs.Length <= 2)
        {
            newChild = new CssValue[2];

            CssValue attr1 = attrs[0];
            // A single value is paired with emyz.
            CssValue attr2 = attrs.Length == 1 ? Registry6.Defaults.emyz : attrs[1];
            // Two keywords keep their order if the first is emyw or emzd, the second is emzp or
            // emzq, or both are equal, and swap otherwise; with all passing IsSpecAttr, emzp, emyw
            // becomes emyg, emyg, and a lone emyz becomes emyh, emyh.
            if (IsSpecAttr(attr1) && IsSpecAttr(attr2))
            {
                if (attr1 == (CssValue)Registry6.Defaults.emyw || attr1 == (CssValue)Registry6.Defaults.emzd
                    || attr2 == (CssValue)Registry6.Defaults.emzp || attr2 == (CssValue)Registry6.Defaults.emzq
                    || attr1 == attr2)
                {
                    newChild[0] = ConvertSpecAttr(attr1);
                    newChild[1] = ConvertSrcAttr(attr2);
                }
                else
                {
                    newChild[0] = ConvertSpecAttr(attr2);
                    newChild[1] = ConvertSrcAttr(attr1);
                }
            }
            else
            {
                newChild[0] = ConvertSpecAttr(attr1);
                newChild[1] = ConvertSrcAttr(attr2);
            }
        }
        else
        {
            newChild = new CssValue[4];

            // Three or four
            CssValue attr1, attr2, attr3, attr4;
            if (attrs.Length == 3)
            {
                // A keyword in the middle means the first keyword has no following value, so emxn
                // fills slot two; otherwise emxn fills the last slot.
                if (IsSpecAttr(attrs[1]))
                {
                    attr1 = attrs[0];
                    attr2 = Registry6.Defaults.emxn;
                    attr3 = attrs[1];
                    attr4 = attrs[2];
                }
                else
                {
                    attr1 = attrs[0];
                    attr2 = attrs[1];
                    attr3 = attrs[2];
                    attr4 = Registry6.Defaults.emxn;
                }
            }
            else
            {
                attr1 = attrs[0];
                attr2 = attrs[1];
                attr3 = attrs[2];
                attr4 = attrs[3];
            }

            // The pairs keep their order if the first keyword is emyw or emzd or the second is
            // emzp or emzq, and swap otherwise; emzp, 10px, emyw becomes emyg, emxn, emyg, 10px.
            if (attr1 == (CssValue)Registry6.Defaults.emyw || attr1 == (CssValue)Registry6.Defaults.emzd
                || attr3 == (CssValue)Registry6.Defaults.emzp || attr3 == (CssValue)Registry6.Defaults.emzq)
            {
                newChild[0] = ConvertSpecAttr(attr1);
                newChild[1] = attr2;
                newChild[2] = ConvertSrcAttr(attr3);
                newChild[3] = attr4;
            }
            else
            {
                newChild[0] = ConvertSpecAttr(attr3);
                newChild[1] = attr4;
                newChild[2] = ConvertSrcAttr(attr1);
                newChild[3] = attr2;
            }
        }

        return new ValueList(newChild);
    }

    /// <summary>
    /// Maps emyw, emyz and emzd to emyg, emyh and emyi; other values, including emzp and emzq, pass
    /// through.
    /// </summary>
    private CssValue ConvertSpecAttr(CssValue attr)
    {
        if (IsSpecAttr(attr))
        {
            if (attr == (CssValue)Registry6.Defaults.emyw)
            {
                return Registry6.Defaults.emyg;
            }
            if (attr == (CssValue)Registry6.Defaults.emyz)
            {
                return Registry6.Defaults.emyh;
            }
            if (attr == (CssValue)Registry6.Defaults.emzd)
            {
                return Registry6.Defaults.emyi;
            }
        }

        return attr;
    }

    /// <summary>
    /// The counterpart for the second slot: emzp, emyz and emzq map to emyg, emyh and emyi, and
    /// others pass through.
    /// </summary>
    private CssValue ConvertSrcAttr(CssValue attr)
    {
        if (IsSpecAttr(attr))
        {
            if (attr == (CssValue)Registry6.Defaults.emzp)
            {
                return Registry6.Defaults.emyg;
            }
            if (attr == (CssValue)Registry6.Defaults.emyz)
            {
                return Registry6.Defaults.emyh;
            }
            if (attr == (CssValue)Registry6.Defaults.emzq)
            {
                return Registry6.Defaults.emyi;
            }
        }

        return attr;
    }
}
