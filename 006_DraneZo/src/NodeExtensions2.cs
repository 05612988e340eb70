/*
 * Tree helpers over ElementBase: an unchecked cast, a lazy pre-order walk, and a walk upward from
 * a node to one of its ancestors. The public methods check arguments eagerly and then hand the
 * work to private iterator methods. As a result, null arguments throw at the call rather than on
 * first enumeration. Child lists are read through GetChildNodes().CreateEnumerator(), whose
 * enumerator is disposed in a finally block.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

internal static class NodeExtensions2
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    public static T As<T>(this ElementBase node) where T : ElementBase
    {
        // Plain cast: a node of another type throws InvalidCastException.
        return (T)node;
    }

    public static IEnumerable<ElementBase> DescendantsAndSelf(this ElementBase value)
    {
        if (value is null)
            throw new ArgumentNullException(StringDecoder2.GetString(1579553017));

        return EnumerateDescendantsAndSelf(value);
    }

    private static IEnumerable<ElementBase> EnumerateDescendantsAndSelf(ElementBase value)
    {
        // pending acts as a stack whose last element is visited next, which avoids recursion on
        // deep trees.
        var pending = new List<ElementBase>(1) { value };
        do
        {
            var index = pending.Count - 1;
            var current = pending[index];
            pending.RemoveAt(index);
            yield return current;

            var children = current.GetChildNodes().CreateEnumerator();
            try
            {
                while (children.MoveNext())
                    pending.Add(children.Current);
            }
            finally
            {
                children.Dispose();
            }
            // Reversing only the children just added puts the first child on top, giving document
            // order: for A with children B and C, pending becomes [C, B], so B and its whole
            // subtree come before C.
            pending.Reverse(index, pending.Count - index);
        }
        while (pending.Count > 0);
    }

    public static IEnumerable<ElementBase> Descendants(this ElementBase node)
    {
        return DescendantsAndSelf(node).Skip(1);
    }

    public static IEnumerable<ElementBase> PathTo(this ElementBase source, ElementBase target)
    {
        if (source is null)
            throw new ArgumentNullException(StringDecoder2.GetString(1579553010));

        if (target is null)
            throw new ArgumentNullException(StringDecoder2.GetString(1579552903));

        if ((object)source == (object)target)
        {
            return new[] { source };
        }

        return EnumeratePathTo(source, target);
    }

    private static IEnumerable<ElementBase> EnumeratePathTo(ElementBase source, ElementBase target)
    {
        using (var path = PathStack(source, target).GetEnumerator())
        {
            // An empty PathStack means target is not an ancestor of source, and then nothing is
            // yielded.
            if (!path.MoveNext())
                yield break;

            yield return source;

            do
            {
                yield return path.Current;
            }
            while (path.MoveNext());
        }
    }

    public static IEnumerable<ElementBase> PathStack(this ElementBase source, ElementBase target)
    {
        if (source is null)
            throw new ArgumentNullException(StringDecoder2.GetString(1579552920));

        if (target is null)
            throw new ArgumentNullException(StringDecoder2.GetString(1579552941));

        if ((object)source == (object)target)
        {
            return Enumerable.Empty<ElementBase>();
        }

        var pathStack = new Stack<ElementBase>();
        // Arguments are swapped: the search starts at target and looks down for source, so a path
        // exists only when target is an ancestor of source. For R with child P with child S,
        // PathStack(S, R) pushes R then P and enumerates P, R, so PathTo yields S, P, R.
        FindPath(target, source, pathStack);

        return pathStack;
    }

    private static bool FindPath(ElementBase node, ElementBase target, Stack<ElementBase> pathStack)
    {
        pathStack.Push(node);

        ElementBase current = null;
        var children = node.GetChildNodes().CreateEnumerator();
        try
        {
            while (children.MoveNext())
            {
                current = children.Current;

                // The sought node is never pushed, because a match returns before recursing, so
                // the stack ends at its parent.
                if ((object)current == (object)target)
                {
                    return true;
                }

                if (FindPath(current, target, pathStack))
                {
                    return true;
                }
            }
        }
        finally
        {
            children.Dispose();
        }

        // A subtree that lacks the sought node removes its own entry, so a failed search leaves
        // the stack empty.
        pathStack.Pop();
        return false;
    }
}
