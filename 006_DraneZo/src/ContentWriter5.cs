/*
 * Builds layout nodes from an optional source value. CreateState returns a new node, filled from
 * the source when the source is set. Render applies the source to the context and then adds either
 * a line box or a created node to the current layout setup.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

internal sealed class ContentWriter5 : ElementHost
{
    public override GraphNodeBase CreateState(ShapeStyle4 style)
    {
        GraphNodeBase node = new GraphNodeBase();
        if (source.IsSet())
        {
            LayoutHelper.Assign(node, source.GetValue());
        }
        return node;
    }

    public override void Render(IValueCell<AnnotationEntry> entries, ShapeStyle4 style)
    {
        if (source.IsSet())
        {
            WriteGalu();
            // Containers that are not text-flow layouts get a line box carrying the source value,
            // and any other setup gets a generic node from CreateNode.
            if (LayoutSetup is ContainerBase2 && !(LayoutSetup is TextFlowLayout))
            {
                LineBox line = new LineBox();
                LayoutHelper.Assign(line, source.GetValue());
                LayoutSetup.AddChild(line);
            }
            else
            {
                GraphNodeBase node = CreateNode();
                LayoutSetup.AddChild(node);
            }
        }
        // Reads every remaining entry and discards it.
        while (entries.HasValue())
        {
            entries.GetValue();
        }
    }

    internal override void WriteGalu()
    {
        Context6 context = GetContext();
        context.Apply(source.GetValue());
    }
}
