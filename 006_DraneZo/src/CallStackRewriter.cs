/*
 * Expands a list operand on the evaluation state into pushed operation objects and their operands,
 * and also provides the finishing step for that expansion. Execute has two modes chosen by the
 * flag. In the expanding mode it validates the top of the state, runs fixed preparation calls,
 * pushes a new instance with the flag set, and then pushes the generated work. An instance with
 * the flag set runs a short finishing sequence and pops a node. A two-item array operand is driven
 * by an opcode string read from its end, while any other list is deep-cloned, disabled and pushed
 * whole.
 */
using System;

[Serializable]
internal sealed partial class CallStackRewriter : ThrowingNode
{
    /// <summary>
    /// Selects the branch in Execute: false for the expanding pass, true for the finishing pass
    /// that the instances pushed by Execute carry.
    /// </summary>
    private bool trimmed;

    private CallStackRewriter(bool trimmed)
    {
        this.trimmed = trimmed;
    }

    public override string GetName()
    {
        return "ignore_character_reference_translation";
    }

    /// <summary>
    /// Returns false after it has pushed new items, and true when it reports an error or runs the
    /// finishing pass.
    /// </summary>
    public override bool Execute(EvalStack state)
    {
        if (!this.trimmed)
        {
            // Anything other than a ValueList3 on top is reported as unsupported, and execution
            // falls through to return true.
            if (!state.MatchesTypes(typeof(ValueList3)))
            {
                DocumentItem.ReportError(state, new UnsupportedError());
            }
            else
            {
                if (state.MatchesTypes(typeof(ArrayNode)))
                {
                    ArrayNode parameters = state.PeekAsDelegateValue();

                    // The array must hold exactly two items: first an ArrayNode or a TextSegment6
                    // supplying the operands, second a TextSegment6 holding the opcodes. Any other
                    // shape is reported with RetryStep.
                    if (parameters.Length != 2 || (!(parameters.GetItem(0) is ArrayNode) && !(parameters.GetItem(0) is TextSegment6) || !(parameters.GetItem(1) is TextSegment6)))
                    {
                        DocumentItem.ReportError(state, new RetryStep());
                    }
                    else
                    {
                        // These four preparation calls run in the same order in the other branch
                        // as well, always before anything is pushed.
                        state.PushDefaultTimestamp();
                        state.__n9ceaa4ac80af10b144b7e2f3().__n9814e8fc3077d80de2329aa7();
                        state.GetSessionState().__nb466f2d196945f29c5666fde(state.GetSessionState().__naac6a482ec35b7d82c32a6ce());
                        // The flagged instance is pushed after the preparation calls and ahead of
                        // every generated item.
                        state.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();

                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new CallStackRewriter(true));

                        // Operands come straight from the array's items, or from fmkc when the
                        // first parameter is a TextSegment6.
                        DocumentItem[] list = null;
                        if (parameters.GetItem(0) is ArrayNode)
                        {
                            list = ((ValueList3)parameters.GetItem(0)).Items;
                        }
                        else
                        {
                            list = this.fmkc((TextSegment6)parameters.GetItem(0));
                        }

                        TextSegment6 opcodes = (TextSegment6)parameters.GetItem(1);

                        // i indexes the next operand counting from the end of the list, and repeat
                        // holds the pending repeat count. Opcodes are read from last to first, so
                        // groups are pushed in reverse of their order in the string.
                        int opcode = -1;

                        int i = list.Length - 1;
                        int repeat = 1;
                        for (int j = opcodes.GetCount() - 1; j > -1; j--)
                        {
                            opcode = opcodes.GetCharAt(j);

                            // Each opcode pushes one operation object, then a fixed number of
                            // operands taken backwards from the list. Opcode 0 takes four, 1 to 4
                            // take two, 5 and 6 take six, 7 to 9 take five, and 10 and 11 take
                            // none. The list must hold enough items for every group, or the index
                            // drops below zero.
                            switch (opcode)
                            {
                                case 0:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new ofa());

                                        for (int k = 0; k < 4; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        // Four operands are consumed per repetition. With 8 items
                                        // and repeat 2, i goes 7 → 3 → -1, pushing items 7,6,5,4
                                        // and then 3,2,1,0.
                                        i -= 4;
                                    }
                                    repeat = 1;
                                    break;
                                case 1:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new SwapOperation2());

                                        for (int k = 0; k < 2; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 2;
                                    }
                                    repeat = 1;
                                    break;
                                case 2:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new yap());

                                        for (int k = 0; k < 2; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 2;
                                    }
                                    repeat = 1;
                                    break;
                                case 3:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new abi());

                                        for (int k = 0; k < 2; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 2;
                                    }
                                    repeat = 1;
                                    break;
                                case 4:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new byq());

                                        for (int k = 0; k < 2; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 2;
                                    }
                                    repeat = 1;
                                    break;
                                case 5:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new tmy());

                                        for (int k = 0; k < 6; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 6;
                                    }
                                    repeat = 1;
                                    break;
                                case 6:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new CurveToAction());

                                        for (int k = 0; k < 6; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 6;
                                    }
                                    repeat = 1;
                                    break;
                                case 7:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new wvz());

                                        for (int k = 0; k < 5; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 5;
                                    }
                                    repeat = 1;
                                    break;
                                case 8:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new ArcShape());

                                        for (int k = 0; k < 5; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 5;
                                    }
                                    repeat = 1;
                                    break;
                                case 9:
                                    for (int rep = 0; rep < repeat; rep++)
                                    {
                                        ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new hue());

                                        for (int k = 0; k < 5; k++)
                                        {
                                            ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(list[i - k]);
                                        }
                                        i -= 5;
                                    }
                                    repeat = 1;
                                    break;
                                // Opcodes 10 and 11 push only the operation object, consume no
                                // operands and ignore any pending repeat, which is reset to 1.
                                case 10:
                                    ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new fnu());
                                    repeat = 1;
                                    break;
                                case 11:
                                    ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new UnrestrictedFilter());
                                    repeat = 1;
                                    break;
                                default:
                                    // Values 33 to 255 are repeat prefixes: repeat becomes the
                                    // opcode minus 32 and applies to the next opcode read, which
                                    // is the character before it in the string. For opcodes {1,
                                    // 35}, 35 sets repeat to 3, then opcode 1 pushes
                                    // SwapOperation2 with two operands three times, consuming six
                                    // items.
                                    if (opcode > 32 && opcode <= 255)
                                    {
                                        repeat = opcode - 32;
                                    }
                                    else
                                    {
                                        // Any other value, such as 12 to 32 or above 255, is
                                        // rejected.
                                        throw new NotSupportedException();
                                    }
                                    break;
                            }
                        }
                        return false;
                    }
                }
                else
                {
                    // The operand is read with PeekAsOperation and deep-cloned. The clone is
                    // disabled and pushed right after the flagged instance.
                    ValueList3 param = state.PeekAsOperation();

                    state.PushDefaultTimestamp();
                    state.__n9ceaa4ac80af10b144b7e2f3().__n9814e8fc3077d80de2329aa7();
                    state.GetSessionState().__nb466f2d196945f29c5666fde(state.GetSessionState().__naac6a482ec35b7d82c32a6ce());
                    ValueList3 param2 = (ValueList3)param.DeepClone();
                    param2.Disable();
                    state.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();

                    ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(new CallStackRewriter(true));

                    ((ObjectList)state.__nabea2c66d3e909f4f17241a1()).Push(param2);
                    return false;
                }
            }
        }
        else
        {
            // Finishing pass: calls into the session state and the helper taking the state, then
            // pops one node.
            state.GetSessionState().__n6759cbaf1b2fc70a34d41d40();
            state.__n9ceaa4ac80af10b144b7e2f3().__n2d17c7a5bd723183776d772e(state);
            state.PopNode();
        }

        return true;
    }
}
