/// <summary>
/// Works in two phases chosen by the embed flag. In the first phase it validates the context's
/// operand. For a two-element mask (an operand pool plus a text of codes) it walks the codes from
/// last to first, appending to the value stack view an operator object per code followed by its
/// operands, taken from the end of the pool. A plain array operand instead gets a disabled
/// CloneMessage result appended. Both paths first append an embed instance, whose own Process makes
/// the closing context calls.
/// </summary>
[System.Serializable]
internal sealed class OperatorRewriter : ItemProvider2
{
    /// <summary>
    /// True for the instance appended as the completion step; Process then skips all validation and
    /// expansion.
    /// </summary>
    private bool embed;
    private OperatorRewriter(bool embed)
    {
        this.embed = embed;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581233366);
    }

    public override bool Process(ExecutionContext inputs)
    {
        // First phase: an operand of ArrayNode type is required. Without one, a NameOnlyHandler
        // error is sent and true is returned with nothing appended.
        if (!this.embed)
        {
            if (!inputs.__neda80eac4ea34327848de079(typeof(ArrayNode)))
            {
                ProtocolMessage.SendError(inputs, new NameOnlyHandler());
                return true;
            }

            if (inputs.__neda80eac4ea34327848de079(typeof(PayloadNode2)))
            {
                PayloadNode2 arrMask = inputs.PeekOpn();
                // The mask is rejected unless anrl is 2, element 0 is a PayloadNode2 or
                // TextSegment2, and element 1 is a TextSegment2; every rejection sends a
                // DefaultTitleProvider error.
                bool invalidMask = (arrMask.anrl != 2) ||
                    !(arrMask.GetElement(0) is PayloadNode2 || arrMask.GetElement(0) is TextSegment2) ||
                    !(arrMask.GetElement(1) is TextSegment2);

                if (invalidMask)
                {
                    ProtocolMessage.SendError(inputs, new DefaultTitleProvider());
                    return true;
                }

                ProtocolMessage[] contents = null;
                // A PayloadNode2 first element is cast to ArrayNode and its Elements are used
                // directly as the operand pool; a text first element goes through DecodeContents
                // instead.
                if (arrMask.GetElement(0) is PayloadNode2)
                    contents = ((ArrayNode)arrMask.GetElement(0)).Elements;
                else
                    contents = DecodeContents((TextSegment2)arrMask.GetElement(0));

                TextSegment2 indexes = (TextSegment2)arrMask.GetElement(1);

                // This is the only bound check before indexing: the loop below consumes exactly
                // CountOperands elements from the end, so array_index never drops below -1.
                // Example: codes [3, 0] need 4 + 2 = 6 operands, so a five-element pool is
                // rejected.
                if (contents == null || CountOperands(indexes) > contents.Length)
                {
                    ProtocolMessage.SendError(inputs, new DefaultTitleProvider());
                    return true;
                }

                // These context calls run only after validation has passed, so a rejected mask
                // changes nothing on the context apart from the error.
                inputs.__n1a3a8c36f55346d7e59930bb();
                inputs.GetCurrentScope().__n2543636768f56e236244c999();
                inputs.GetBindingTable().__n72e6ed4ee229fc2652542484(inputs.GetBindingTable().__n04ba1e00cd9432fc6ae585d4());
                inputs.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
                // Appended before any operator object, so the completion instance sits below all
                // of them in the value stack view.
                inputs.GetValueStackView().Append(new OperatorRewriter(true));

                int code;
                // array_index marks the next unused operand, starting at the last element; count
                // is the repeat factor for the next operator code and is reset to 1 after each
                // one.
                int array_index = contents.Length - 1;
                int count = 1;
                // Codes are read from the last character back, so a repeat code applies to the
                // operator code at the next lower index: for codes [2, 35], 35 sets count to 3,
                // and code 2 then appends three OffsetAction groups of two operands, six in all.
                for (int a1 = indexes.Size() - 1; a1 > -1; a1--)
                {
                    code = indexes.CharAt(a1);
                    switch (code)
                    {
                        case 0:
                            // Per repetition, the operator object goes first, then its operands
                            // from contents[array_index] downwards. Example: with six operands and
                            // code 0, DnhQuadSerializer is followed by elements 5, 4, 3, 2, and
                            // array_index becomes 1.
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new DnhQuadSerializer());
                                for (int a3 = 0; a3 < 4; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 4;
                            }
                            count = 1;
                            break;

                        case 1:
                            // Code 1 emits count ArcOperator groups, then exactly one OffsetAction
                            // group, because count is reset to 1 in between; CountOperands counts
                            // it as 2 * count + 2.
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new ArcOperator());
                                for (int a3 = 0; a3 < 2; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 2;
                            }
                            count = 1;
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new OffsetAction());
                                for (int a3 = 0; a3 < 2; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 2;
                            }
                            count = 1;
                            break;

                        case 2:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new OffsetAction());
                                for (int a3 = 0; a3 < 2; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 2;
                            }
                            count = 1;
                            break;

                        case 3:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new PointOperation());
                                for (int a3 = 0; a3 < 2; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 2;
                            }
                            count = 1;
                            break;

                        case 4:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new MoveByOffset());
                                for (int a3 = 0; a3 < 2; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 2;
                            }
                            count = 1;
                            break;

                        case 5:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new FloatTransformSerializer());
                                for (int a3 = 0; a3 < 6; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 6;
                            }
                            count = 1;
                            break;

                        case 6:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new QuadPathOperation());
                                for (int a3 = 0; a3 < 6; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 6;
                            }
                            count = 1;
                            break;

                        case 7:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new ColorOperator());
                                for (int a3 = 0; a3 < 5; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 5;
                            }
                            count = 1;
                            break;

                        case 8:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new ArcShape());
                                for (int a3 = 0; a3 < 5; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 5;
                            }
                            count = 1;
                            break;

                        case 9:
                            for (int a2 = 0; a2 < count; a2++)
                            {
                                inputs.GetValueStackView().Append(new ArcConnectorShape());
                                for (int a3 = 0; a3 < 5; a3++)
                                    inputs.GetValueStackView().Append(contents[array_index - a3]);
                                array_index -= 5;
                            }
                            count = 1;
                            break;
                        // Codes 10 and 11 append one object with no operands; any repeat count set
                        // for them is discarded.
                        case 10:
                            inputs.GetValueStackView().Append(new FlagTransform());
                            count = 1;
                            break;
                        case 11:
                            inputs.GetValueStackView().Append(new AcceptingFilter());
                            count = 1;
                            break;
                        default:
                            // Codes 12 to 32 and above 255 are rejected here, and CountOperands
                            // already makes the length check fail for them.
                            if (code <= 32 || code > 255)
                                throw new System.NotImplementedException();
                            // Codes 33 to 255 carry a repeat count of code minus 32, so 33 means 1
                            // and 255 means 223.
                            count = code - 32;
                            break;
                    }
                }
                return false;
            }
            else
            {
                // Taken when the operand is an ArrayNode but not a PayloadNode2. The same three
                // context calls as the mask path run in the same order, then the embed instance is
                // appended, followed by the disabled CloneMessage result.
                ArrayNode bitmap = inputs.PeekAnb();
                inputs.__n1a3a8c36f55346d7e59930bb();
                inputs.GetCurrentScope().__n2543636768f56e236244c999();
                inputs.GetBindingTable().__n72e6ed4ee229fc2652542484(inputs.GetBindingTable().__n04ba1e00cd9432fc6ae585d4());
                // Disable is called on the CloneMessage result, not on bitmap itself.
                ArrayNode invert = (ArrayNode)bitmap.CloneMessage();
                invert.Disable();
                inputs.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
                inputs.GetValueStackView().Append(new OperatorRewriter(true));
                inputs.GetValueStackView().Append(invert);
                return false;
            }
        }
        else
        {
            // Completion phase, reached through the instance appended in the first phase: a
            // binding table call, a scope call given the context, then PopTimestamp, and it
            // returns true.
            inputs.GetBindingTable().__n8c4763d5e04cbe367d5eecd8();
            inputs.GetCurrentScope().__ncf525e8eb3c60761569a15ec(inputs);
            inputs.PopTimestamp();
            return true;
        }
    }

    /// <summary>
    /// Computes how many operands the expansion loop will consume. It walks in the same backward
    /// order with the same repeat rule, so a repeat code at index 0 has no operator after it in the
    /// walk and adds nothing.
    /// </summary>
    private static long CountOperands(TextSegment2 indexes)
    {
        long total = 0;
        int count = 1;
        for (int a1 = indexes.Size() - 1; a1 > -1; a1--)
        {
            int code = indexes.CharAt(a1);
            // Per-code counts mirror the loop: 4 for code 0, 2 for codes 2 to 4, 6 for 5 and 6, 5
            // for 7 to 9, and none for 10 and 11, each multiplied by the repeat factor; code 7
            // with repeat code 34 at the next higher index adds 5 * 2 = 10.
            switch (code)
            {
                case 0: total += 4L * count; count = 1; break;
                case 1: total += 2L * count + 2; count = 1; break;
                case 2:
                case 3:
                case 4: total += 2L * count; count = 1; break;
                case 5:
                case 6: total += 6L * count; count = 1; break;
                case 7:
                case 8:
                case 9: total += 5L * count; count = 1; break;
                case 10:
                case 11: count = 1; break;
                default:
                    if (code <= 32 || code > 255)
                        return long.MaxValue;
                    count = code - 32;
                    break;
            }
        }
        return total;
    }

    private ProtocolMessage[] DecodeContents(TextSegment2 mask_array)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581233386));
    }
}
