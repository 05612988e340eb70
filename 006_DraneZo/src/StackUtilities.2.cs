/*
 * Copies stacks into new ones and leaves the inputs untouched. ReverseStack keeps the original
 * top-to-bottom order, and FlattenStack pushes each array's elements, starting with the bottom
 * array.
 */
using System.Collections.Generic;
using System.Linq;
internal sealed class StackUtilities
{

    public static Stack<T> ReverseStack<T>(Stack<T> stack)
    {
        Stack<T> result = new Stack<T>();

        T[] items = stack.ToArray();

        // ToArray lists the top item first, so walking backward pushes the bottom item first.
        for (int i = items.Length - 1; i >= 0; i--)
        {
            result.Push(items[i]);
        }

        return result;
    }

    public static Stack<T> FlattenStack<T>(Stack<T[]> stack)
    {
        Stack<T> result = new Stack<T>();

        T[][] items = stack.ToArray();

        for (int i = items.Length - 1; i >= 0; i--)
        {
            foreach (T item in items[i])
            {
                result.Push(item);
            }
        }

        return result;
    }
}
