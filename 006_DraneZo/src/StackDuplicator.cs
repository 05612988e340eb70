/*
 * Pops a count n from the operand stack and then pushes the top n values again, so they appear
 * twice in their original order.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class StackDuplicator : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        // The popped count must not exceed the values left, or ArgumentException is thrown before
        // anything else is removed.
        int topInt = (int)stack.Pop();
        if (stack.Count < topInt)
            throw new System.ArgumentException(StringDecoder2.GetString(1581139991));
        int num;
        StackValue[] array = new StackValue[topInt + 1];
        // retrieve operands from the stack
        for (num = topInt - 1; num >= 0; --num)
            array[num] = (StackValue)stack.Pop();
        array[topInt] = new StackValue(topInt);
        // Stack a b c 2 pops 2, collects [b, c], builds [b, c, b, c] and ends as a b c b c; a
        // count of 0 pushes nothing.
        StackValue[] array2 = new StackValue[topInt * 2];
        // duplicate them with right ordering
        for (num = 0; num < topInt; ++num)
        {
            array2[num] = array[num];
            array2[topInt + num] = array[num];
        }
        // Put duplicated elements back to stack
        foreach (var t in array2) stack.Push(t);
    }
}
