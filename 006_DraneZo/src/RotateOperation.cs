/*
 * Pops a shift amount and then a count n, removes the n values below them, rotates that group, and
 * pushes it back. A positive shift moves values from the top of the group to its bottom; a
 * negative shift moves them the other way. With a b c on the stack (c on top), n 3 and shift 1
 * give c a b, while shift -1 gives b c a. Each unit of shift is one full pass over the group.
 */
using System;

internal sealed class RotateOperation : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack context)
    {
        int num = (int)context.Pop();
        int num2 = (int)context.Pop();
        // Throws when fewer than n values remain on the stack.
        if (context.Count < num2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581139991));
        }
        StackValue[] array = new StackValue[num2 + 2];
        // The value on top of the stack lands at index n - 1, so index 0 holds the deepest value
        // of the group.
        for (int num3 = num2 - 1; num3 >= 0; num3--)
        {
            array[num3] = context.Pop();
        }
        // The count and shift are stored after the values and read back unchanged.
        array[num2] = new StackValue(num2);
        array[num2 + 1] = new StackValue(num);
        num2 = (int)array[array.Length - 2];
        num = (int)array[array.Length - 1];
        StackValue[] array2 = new StackValue[num2];
        for (int j = 0; j < num2; j++)
        {
            array2[j] = array[j];
        }
        if (num < 0)
        {
            // Each pass moves the first element to the end; a shift of -2 on [a, b, c] gives [c,
            // a, b].
            for (int num4 = Math.Abs(num); num4 > 0; num4--)
            {
                StackValue first = array2[0];
                for (int num5 = 0; num5 < num2 - 1; num5++)
                {
                    array2[num5] = array2[num5 + 1];
                }
                array2[num2 - 1] = first;
            }
        }
        else
        {
            // Each pass moves the last element to the front; a shift of 1 on [a, b, c] gives [c,
            // a, b].
            while (num > 0)
            {
                StackValue last = array2[num2 - 1];
                for (int num6 = num2 - 1; num6 >= 1; num6--)
                {
                    array2[num6] = array2[num6 - 1];
                }
                array2[0] = last;
                num--;
            }
        }
        StackValue[] array3 = array2;
        // Pushing from index 0 upward puts the last element of the rotated group back on top.
        foreach (StackValue item in array3)
        {
            context.Push(item);
        }
    }
}
