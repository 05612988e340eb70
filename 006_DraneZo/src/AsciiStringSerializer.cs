/*
 * Operator that ASCII-encodes the kind string of a popped item into a target array segment taken
 * from the evaluation stack, then pushes the filled prefix. The constructor records the two
 * operand types, the item and then the segment. The surrogate name comes from the string table.
 */
using System;
using System.Text;

[Serializable]
internal sealed class AsciiStringSerializer : CommandBase6
{
    private bool initialized;

    public AsciiStringSerializer()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetSurrogateName()
    {
        return StringTable5.Lookup(-845030044);
    }

    private void InitializeTypes()
    {
        operandTypes = new Type[]
        {
            typeof(DocumentItem),
            typeof(TextSegment6)
        };
    }

    public override bool WriteAscii(EvalStack stack)
    {
        TextSegment6 target = stack.PeekAsArrayRef();
        DocumentItem item = stack.Pop();
        // Encoding.ASCII turns each character outside ASCII into '?', so the byte count always
        // equals the string length.
        byte[] bytes = Encoding.ASCII.GetBytes(item.GetKind());
        // If the bytes do not fit, an error is reported and nothing is written or pushed. The
        // method still returns true.
        if (bytes.Length > target.GetCount())
        {
            DocumentItem.ReportError(stack, new DisplayNameProvider());
        }
        else
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                target.SetCharAt(i, bytes[i]);
            }
            // Only the written prefix is pushed. For example, kind "abc" in a segment of count 5
            // fills positions 0 to 2 and pushes Slice(0, 3).
            stack.Push(target.Slice(0, bytes.Length));
        }
        return true;
    }
}
