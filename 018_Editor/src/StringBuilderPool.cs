/*
 * Keeps a lock-guarded stack of StringBuilders for reuse. AcquireSized pops and erases a pooled
 * builder or creates a new one. Release turns the builder into a string and pushes it back, so a
 * builder must not be used after it is released.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class StringBuilderPool
{
    private static readonly Stack<StringBuilder> stringBuilders = new Stack<StringBuilder>();
    private static readonly object syncStack = new object();

    internal static StringBuilder Acquire()
    {
        return AcquireSized(1024);
    }

    internal static StringBuilder AcquireSized(int capacity)
    {
        lock (syncStack)
        {
            // capacity only applies to new builders; a reused one keeps whatever capacity it had
            // grown to.
            if (stringBuilders.Count == 0)
            {
                return new StringBuilder(capacity);
            }

            StringBuilder ret = stringBuilders.Pop();
            StringBuilderHelper.Erase(ret);
            return ret;
        }
    }

    internal static string Release(StringBuilder sb)
    {
        if (sb == null)
        {
            throw new ArgumentNullException(nameof(sb));
        }

        string ret = sb.ToString();

        lock (syncStack)
        {
            stringBuilders.Push(sb);
        }

        return ret;
    }
}
