/*
 * Exports resolved form field items. Nothing happens unless a font resolves for the writer. After
 * that, the writer is treated as an export task, and items are resolved from its builder with a
 * logger forwarded from the writer's settings. The items are then added to that task.
 */
using System.Collections.Generic;

internal sealed partial class ContentProcessor : BaseFontSource, IVisitorAccept, IEventSink3
{
    /// <inheritdoc />
    public void Accept(IDocumentWriter2 writer)
    {
        if (this.ResolveFont(writer) == null)
        {
            return;
        }

        ExportTaskBase task = (ExportTaskBase)writer;
        IResourceSource2 source = task.GetBuilder();
        LoggerForwarder logger = new LoggerForwarder(writer.GetSettings().GetLogger());
        List<FormFieldDescriptor> items = this.ResolveItems(source, logger);
        task.AddItems(items);
    }

    /// <inheritdoc />
    public void Subscribe(IDocumentContext context)
    {
    }
}
