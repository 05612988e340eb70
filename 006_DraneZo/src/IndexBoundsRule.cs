/*
 * An operation that reads one element from a value on the execution stack and appends or pushes
 * it. It handles three stack shapes: an array or payload with an integer index, a config table
 * with a message key, and a text segment with a numeric position. Bad indexes, missing keys and
 * any other stack shape are reported through ProtocolMessage.SendError instead of throwing, and
 * Process returns true in every case.
 */
using System;
using System.Linq;
[Serializable]
sealed class IndexBoundsRule : ArrayOperationBase
{
    public override string GetKindName()
    {
        return (string.Empty);
    }
    public override bool Process(ExecutionContext a)
    {
        // The array and index are peeked, not popped, so both stay on the stack; valid indexes run
        // from 0 to Count minus 1, e.g. Count 3 accepts 0 to 2 and sends the bounds error for 3.
        if (a.StackMatches(typeof(PayloadNode2), typeof(IntegerValue6)) || a.StackMatches(typeof(ArrayNode), typeof(IntegerValue6)))
        {
            IntegerValue6 index = a.PeekSsp();
            ArrayNode array = a.PeekAnb();
            if (index.GetIntValue() < 0 || index.GetIntValue() >= array.Count())
            {
                ProtocolMessage.SendError(a, new LabelProvider12());
            }
            else
            {
                a.Append(array.GetElement(index.GetIntValue()));
            }
        }
        else
        {
            if (a.StackMatches(typeof(ConfigTable), typeof(ProtocolMessage)))
            {
                // Unlike the array case, the key is popped while the table is only peeked.
                ProtocolMessage key = a.PopTyped();
                ConfigTable table = a.PeekConfigTable();
                ProtocolMessage entry = table.GetElement(key);
                if (entry == null)
                {
                    // A key with no entry sends a different error type than an out-of-range index.
                    ProtocolMessage.SendError(a, new TypeTokenTwo());
                }
                else
                {
                    a.Append(entry);
                }
            }
            else
            {
                if (a.StackMatches(typeof(TextSegment2), typeof(NumericValue3)))
                {
                    NumericValue3 position = a.PeekDnh();
                    TextSegment2 text = a.PeekAbei();
                    // The same half-open range check as for arrays, against the segment's Size.
                    if (position.ToInt32() < 0 || position.ToInt32() >= text.Size())
                    {
                        ProtocolMessage.SendError(a, new LabelProvider12());
                    }
                    else
                    {
                        // Pushes the character's code as a number, e.g. 'A' pushes 65.
                        a.PushFloat((int)text.CharAt(position.ToInt32()));
                    }
                }
                else
                {
                    // Reached for any stack shape that none of the three checks above match.
                    ProtocolMessage.SendError(a, new NameOnlyHandler());
                }
            }
        }


        return (true);
    }
}
