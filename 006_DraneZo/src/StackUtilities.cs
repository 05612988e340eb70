/*
 * Builds new stacks from existing ones; neither method changes its source.
 */
using System.Collections.Generic;

internal sealed class StackUtilities
{
    public static Stack<T> ReverseStack<T>(Stack<T> source)
    {
        Stack<T> stack = new Stack<T>();
        T[] items = source.ToArray();
        // ToArray lists the top item first, so pushing from the end keeps the source's order: a
        // source pushed 1, 2, 3 gives a copy that pops 3, 2, 1.
        for (int i = items.Length - 1; i >= 0; i--)
        {
            stack.Push(items[i]);
        }
        return stack;
    }
    public static Stack<T> FlattenStack<T>(Stack<T[]> source)
    {
        Stack<T> stack = new Stack<T>();
        T[][] arrays = source.ToArray();
        // Arrays pushed as [a,b] then [c] give a stack that pops c, b, a.
        for (int i = arrays.Length - 1; i >= 0; i--)
        {
            T[] array2 = arrays[i];
            foreach (T item in array2)
            {
                stack.Push(item);
            }
        }
        return stack;
    }
}
