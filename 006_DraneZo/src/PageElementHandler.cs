/*
 * Base for handlers that decide whether they apply to a document model and build a style for it.
 * Subclasses supply CanHandle and BuildStyle and may override the virtual steps. By default these
 * attach the host's frame to a target, parse the host's children into that frame, and release the
 * model's top node when its frame is a TargetWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[global::System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Interface)]
internal abstract class PageElementHandler
{
    public abstract Boolean CanHandle(IDocumentModel2 model);
    public abstract SlotKey BuildStyle(IDocumentModel2 model);

    public virtual SlotKey GetDefaultStyle(HostObject host, IDocumentModel2 model)
    {
        return SlotKey.KindZero;
    }

    public virtual void RefreshPage(HostObject host, IDocumentModel2 model)
    {
        // Only the node at the top of the model is checked; a null top or any other frame type is
        // left untouched.
        HostObject resourceId = model.PeekNode();
        if (resourceId != null)
        {
            if (resourceId.GetFrame() is TargetWrapper)
            {
                resourceId.Release();
            }
        }
    }

    public virtual Boolean HasFlag(HostObject host, IDelimiterRule rule, IDocumentModel2 model)
    {
        return rule == IDelimiterRule.Primary;
    }

    public virtual void ApplyToTarget(HostObject host, TreeNode18 target, IDocumentModel2 model)
    {
        // BindableNode is tried first; a target that is neither this nor an Exporter is left
        // unchanged.
        BindableNode bindable = target as BindableNode;
        if (bindable != null)
        {
            bindable.AppendChild(host.GetFrame());
            return;
        }
        Exporter exporter = target as Exporter;
        if (exporter != null)
        {
            exporter.AppendChild(host.GetFrame());
        }
    }

    public virtual void AddGroups(HostObject host, IDocumentModel2 model)
    {
        ICollection<TextBuffer> children = host.GetChildren();
        // A host with no children returns early, so no buffer is built and nothing is parsed.
        if (children.Count == 0)
        {
            return;
        }
        TextBuffer buffer = TextBuffer.Create(children.ToArray());
        VisitableNode2 frame = host.GetFrame();
        MarkdownParser.ParseInlines(model, buffer, frame);
    }
}
