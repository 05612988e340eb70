/*
 * Copies the stack item at a popped depth onto the top. With [x, a, b] and depth 1 on top, it pops
 * b and a, then pushes a, b, a; depth 0 duplicates the top item.
 */
using System;

internal sealed class StackDuplicateOperation : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        int index = (int)stack.Pop();
        // After the depth is popped, at least depth + 1 items must remain.
        if (stack.Count < index + 1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581139991));
        }
        StackValue[] popped = new StackValue[index + 2];
        // Filled from the end, so popped[0] is the deepest item taken and the one copied to the
        // top.
        for (int position = index; position >= 0; position--)
        {
            popped[position] = stack.Pop();
        }
        popped[index + 1] = new StackValue(index);

        int count = (int)popped[popped.Length - 1];
        StackValue[] result = new StackValue[count + 2];
        for (int position = 0; position <= count; position++)
        {
            result[position] = popped[position];
        }
        result[count + 1] = popped[0];

        foreach (StackValue value in result)
        {
            stack.Push(value);
        }
    }
}
