/// <summary>
/// Lays out a document by wrapping it in a ShapeStyle2, optionally with a target size, and running
/// every resolvable path operation against that style in order. The resulting draw items are then
/// copied out. Both Measure overloads delegate to Collect and dispose the style in a finally block,
/// so the style is released even if Collect throws. Collect needs a root source that has a path and
/// throws NotSupportedException otherwise.
/// </summary>
internal sealed class ElementCollector : ILayoutEngine {
    public ResizableBox[] Measure(PathDocument document)
    {
        ResizableBox[] result = default(ResizableBox[]);
        ShapeStyle2 style = new ShapeStyle2(document);
        try
        {
            ResizableBox[] boxes = Collect(style);
            result = boxes;
            return result;
        }
        finally
        {
            ((global::System.IDisposable)style)?.Dispose();
        }
    }

    public ResizableBox[] Measure(PathDocument document, global::System.Drawing.SizeF size)
    {
        ResizableBox[] result = default(ResizableBox[]);
        ShapeStyle2 style = new ShapeStyle2(document, size);
        try
        {
            ResizableBox[] boxes = Collect(style);
            result = boxes;
            return result;
        }
        finally
        {
            ((global::System.IDisposable)style)?.Dispose();
        }
    }

    private static ResizableBox[] Collect(ShapeStyle2 style)
    {
        Guard2.CheckNotNull(style, StringTable5.Lookup(-844735302));
        if (!style.RootSource().HasPath())
        {
            throw new global::System.NotSupportedException(StringTable5.Lookup(-844735156));
        }

        // The path count is re-read on each iteration, and the operations run strictly in path
        // order.
        for (int i = 0; i < style.RootSource().GetPath().Count; i++)
        {
            NameBase3 name = style.RootSource().GetPath()[i];
            GuardedOperation operation = ItemResolver.Resolve(name);
            // Names that resolve to no operation, or to one that reports it cannot execute, are
            // skipped silently instead of aborting the layout.
            if (operation == null || !operation.CanExecute())
            {
                continue;
            }

            operation.Run();
        }

        // Returns a copy of the draw items gathered in the style, taken before Measure disposes
        // that style.
        return style.CopyDrawItems();
    }
}
