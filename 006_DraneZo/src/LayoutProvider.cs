/*
 * Splits a GeometryReader's content into SizedItem fragments. Each Split overload wraps the reader
 * in a disposable StyleNode, one of them with a target size, and SplitNode runs the frame's path
 * operations before reading the fragments the node has gathered. The fragments are taken before
 * the using block disposes the node.
 */
using System;
using System.Text;

internal sealed class LayoutProvider : ILineBreaker
{
    public SizedItem[] Split(GeometryReader reader)
    {
        SizedItem[] result = default;
        using (StyleNode node = new StyleNode(reader))
        {
            SizedItem[] fragments = SplitNode(node);
            result = fragments;
        }

        return result;
    }

    public SizedItem[] Split(GeometryReader reader,
        System.Drawing.SizeF size)
    {
        SizedItem[] result = default;
        using (StyleNode node = new StyleNode(reader, size))
        {
            SizedItem[] fragments = SplitNode(node);
            result = fragments;
        }

        return result;
    }

    private static SizedItem[] SplitNode(StyleNode node)
    {
        Guard2.RequireNotNull(node, StringDecoder2.GetString(1580727387));
        if (!node.GetFrame()
                .HasPath())
        {
            // A frame without a path is rejected rather than yielding zero fragments.
            throw
                new System.NotSupportedException(StringDecoder2.GetString(1580727401));
        }

        for (int index = 0
             ; index < node.GetFrame()
            .GetPath()
            .Count
             ; index++)
        {
            // The path count is read again on each pass.
            GuardedOperation operation = WrapperFactory3.CreateWrapper(node.GetFrame()
                .GetPath()[index]);
            // Entries for which CreateWrapper returns null, or whose operation reports that it
            // cannot execute, are skipped without error.
            if (operation != null)
            {
                if (operation.CanExecute())
                {
                    operation.Run();
                }
            }
        }

        return node.GetFragments();
    }
}
