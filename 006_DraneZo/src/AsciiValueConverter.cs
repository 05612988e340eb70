/*
 * Stack operator that writes a value as ASCII text in a requested radix into a caller-supplied
 * string buffer, then pushes the filled prefix of that buffer. Operand types are fixed once in the
 * constructor. On any conversion failure, the operands are reset and the untouched target is
 * pushed back.
 */
using System;
using System.Linq;
using System.Text;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

[Serializable]
internal sealed class AsciiValueConverter : CommandBase6
{
    private bool initialized;

    public AsciiValueConverter()
    {
        if (!initialized) {
            InitializeOperandTypes();
            initialized = true;
        }
    }
    public override string GetConverterName()
    {
        return StringTable5.Lookup(-845030049);
    }
    private void InitializeOperandTypes()
    {
        operandTypes = new Type[]{ typeof(ActionTypeBase), typeof(IntegerValue), typeof(TextSegment6) };
    }
    /// <summary>
    /// Operands are taken in reverse order: target buffer first, then radix, then value. The method
    /// returns true in every branch.
    /// </summary>
    public override bool ConvertToAscii(EvalStack a)
    {
        byte[] src;
        int i;
        TextSegment6 target = a.PeekAsArrayRef();
        IntegerValue radix = a.PeekAsIntValue();
        ActionTypeBase value = a.PeekAsStringValue();
        try {
            // Radix 10 uses the value's Describe text, not a numeric conversion.
            if (radix.GetInt() == 10) {
                src = Encoding.ASCII.GetBytes(value.Describe());
            } else if (radix.GetInt() == 36) {
                string text = CommandBase6.ToBase36(value.AsInt32());
                src = Encoding.ASCII.GetBytes(text);
            } else {
                // Convert.ToString(int, int) accepts only bases 2, 8, 10 and 16. Any other radix
                // throws, which the catch below handles. For example, 255 in base 16 gives "ff",
                // which is 2 bytes.
                src = Encoding.ASCII.GetBytes(Convert.ToString(value.AsInt32(), radix.GetInt()));
            }
            // The text must fit the target. Writing "ff" into a 1-character buffer reports an
            // error. A 5-character buffer gets chars 0 and 1 set and pushes a 2-long slice.
            if (src.Length > target.GetCount()) {
                DocumentItem.ReportError(a, new DisplayNameProvider());
            } else {
                for (i = 0; i < src.Length; i++) {
                    target.SetCharAt(i, (int)src[i]);
                }
                a.Push((DocumentItem)target.Slice(0, src.Length));
            }
        } catch (Exception) {
            a.ResetOperands();
            a.Push((DocumentItem)target);
        }
        return true;
    }
}
