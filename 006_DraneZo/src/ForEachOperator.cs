/// <summary>
/// Runs a procedure once per element of a ValueList3, per entry of a ConfigSection or per character
/// of a TextSegment6. An instance without a procedure is the entry point: it takes the collection
/// and the procedure from the operand stack and pushes a new bound instance onto the list returned
/// by __nabea2c66d3e909f4f17241a1. Each later Execute on that bound instance pushes one element
/// plus the procedure and advances index until the source runs out.
/// </summary>
[System.Serializable]
internal sealed class ForEachOperator : ArrayCommandBase, IFileOperation
{
    private ValueList3 items;
    private object[] keys;
    private ConfigSection section;
    private TextSegment6 segment;
    private ValueList3 procedure;
    private int index;

    private ForEachOperator(ValueList3 firstOperands, ValueList3 lastOperand)
    {
        items = firstOperands;
        procedure = lastOperand;
        index = 0;
    }


    private ForEachOperator(ConfigSection operands, ValueList3 lastOperand)
    {
        section = operands;
        procedure = lastOperand;
        // Keys are captured once here, so the loop follows this snapshot even if the section
        // changes later.
        keys = section.GetKeys();
        index = 0;
    }


    private ForEachOperator(TextSegment6 firstOperands, ValueList3 lastOperand)
    {
        segment = firstOperands;
        procedure = lastOperand;
        index = 0;
    }


    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844864670);
    }

    public override bool Execute(EvalStack eval)
    {
        object obj;

        if (procedure == null)
        {
            if (eval.MatchesTypes(typeof(ValueList3), typeof(ValueList3)))
            {
                // The procedure is read first because it is on top; the collection lies beneath
                // it.
                ValueList3 lastOperand = eval.PeekAsOperation();
                ValueList3 firstOperands = eval.PeekAsOperation();
                eval.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
                ((ObjectList)eval.__nabea2c66d3e909f4f17241a1()).Push(new ForEachOperator(firstOperands, lastOperand));
                return false;
            }
            if (eval.MatchesTypes(typeof(ConfigSection), typeof(ValueList3)))
            {
                ValueList3 lastOperand = eval.PeekAsOperation();
                ConfigSection firstOperands = eval.PeekAsBinding();

                eval.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
                ((ObjectList)eval.__nabea2c66d3e909f4f17241a1()).Push(new ForEachOperator(firstOperands, lastOperand));
                return false;
            }
            if (eval.MatchesTypes(typeof(TextSegment6), typeof(ValueList3)))
            {
                ValueList3 lastOperand = eval.PeekAsOperation();
                TextSegment6 firstOperands = eval.PeekAsArrayRef();

                eval.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
                ((ObjectList)eval.__nabea2c66d3e909f4f17241a1()).Push(new ForEachOperator(firstOperands, lastOperand));
                return false;
            }
            // No operand pair matched, so the error is reported and false is returned.
            DocumentItem.ReportError(eval, new UnsupportedError());
        }
        else
        {
            if (items != null)
            {
                if (index < items.Size())
                {
                    // Returns false after each element, and true once index reaches Size().
                    eval.Push(items.GetItem(index));
                    ((ObjectList)eval.__nabea2c66d3e909f4f17241a1()).Push(procedure);
                    index++;
                    return false;
                }
                return true;
            }

            if (section != null)
            {
                // Pushes the key and then its value, so the procedure sees the value on top. A key
                // whose entry is null pushes nothing but still advances index.
                if (index < keys.Length)
                {
                    obj = section.GetEntry((DocumentItem)(keys[index]));
                    if (obj != null)
                    {
                        ((ObjectList)eval).Push(keys[index]);
                        ((ObjectList)eval).Push(obj);
                        ((ObjectList)eval.__nabea2c66d3e909f4f17241a1()).Push(procedure);
                    }
                    index++;
                    return false;
                }
                return true;
            }
            if (segment != null)
            {
                if (index < segment.GetCount())
                {
                    // Characters are pushed as their integer code, so 'A' is pushed as 65.
                    eval.Push((int)segment.GetCharAt(index));
                    ((ObjectList)eval.__nabea2c66d3e909f4f17241a1()).Push(procedure);
                    index++;
                    return false;
                }
                return true;
            }
           // Reached only when all three sources are null on an instance that has a procedure.
           System.Console.Error.WriteLine(StringTable5.Lookup(-845029058));
        }
        return false;
    }
}
