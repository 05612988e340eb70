/*
 * Helpers that yield chart format nodes: either a null node, or the nearest stacked node whose key
 * for the requested kind is set, with a default as fallback.
 */
using System;
using System.Collections;

internal sealed class NodeFactory
{
    internal static ChartFormat3 GetNullNode()
    {
        return null;
    }

    internal static ChartFormat3 PopNonEmptyNode(Stack stack, Context3 context, NodeKind kind)
    {
        ChartFormat3 format = null;
        bool found = false;
        string key = string.Empty;
        do
        {
            if (stack.Count == 0)
            {
                break;
            }
            // Popped nodes with an empty key are discarded, so the stack loses them even when a
            // later node matches.
            format = (ChartFormat3)stack.Pop();
            // Only Parent and ErrorBar read a key; for any other kind the key stays empty and the
            // whole stack is drained.
            switch (kind)
            {
                case NodeKind.Parent:
                {
                    key = format.parentKey;
                    break;
                }
                case NodeKind.ErrorBar:
                {
                    key = format.errorBarKey;
                    break;
                }
            }
            // A null key differs from string.Empty and therefore counts as found.
            if (key != string.Empty)
            {
                found = true;
                break;
            }
        } while (key == string.Empty);
        // An empty or drained stack throws in a Strict context and otherwise yields
        // ChartFormat3.CreateDefault().
        if (!found)
        {
            if (context == Context3.Strict)
            {
                throw new InvalidOperationException(ErrorMessages.BuildSimpleFormula(context, ErrorKind.MissingKey, StringTable.xjd(-301242481)));
            }
            format = ChartFormat3.CreateDefault();
        }
        return format;
    }
}
