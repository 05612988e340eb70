/*
 * After the base conversion, removes an entry from the host style and clears document-level
 * actions from the root. The open action is not simply dropped. CollectActions first walks it and
 * the actions chained under one attribute key, queuing each node for later processing, and only
 * then is the open-action attribute removed.
 */
using System;
using System.Xml;
using DraneZo;

internal sealed class XmlPostProcessor : ConverterBase
{
    private void CollectActions(IFlowNode node)
    {
        INamedNodeCollection attributes = null;
        // A failure to read a node's attributes is treated as having none, and the node is then
        // not queued at all.
        try
        {
            attributes = node.GetAttributes();
        }
        catch
        {
        }

        if (attributes == null)
        {
            return;
        }

        // An array value is walked recursively, so nested chains are queued deepest first; a
        // single node value is queued as it is, without descending into it.
        if (attributes[StringTable5.Lookup(-844882003)] is PdfArray2)
        {
            IItemList3 list = attributes[StringTable5.Lookup(-844882003)].ToItemList();
            for (int i = 0; i < list.Count(); i++)
            {
                if (list[i] is IFlowNode)
                {
                    CollectActions(list[i] as IFlowNode);
                }
            }
        }
        else if (attributes[StringTable5.Lookup(-844882003)] is IFlowNode)
        {
            GetActionQueue().Enqueue(attributes[StringTable5.Lookup(-844882003)] as IFlowNode);
        }

        // The node itself is queued after the actions it chains to.
        GetActionQueue().Enqueue(node);
    }

    private void ClearDocumentActions()
    {
        if (ConversionHost.GetRoot().GetAttributes()[StringTable5.Lookup(-844167401)] != null)
        {
            ConversionHost.GetRoot().GetAttributes().Remove(StringTable5.Lookup(-844167401));
        }

        if (ConversionHost.GetRoot().GetOpenAction() != null)
        {
            CollectActions(ConversionHost.GetRoot().GetOpenAction());
            ConversionHost.GetRoot().GetAttributes().Remove(StringTable5.Lookup(-845039235));
        }
    }

    public override bool ConvertDocument(XmlTextWriter builder, PdfFormat format, Document document, bool asReferencedFile, ConvertErrorAction errorAction)
    {
        // The base result is ignored, and this method always reports true.
        base.ConvertDocument(builder, format, document, asReferencedFile, errorAction);
        RemoveEntry(ConversionHost.GetStyle(), StringTable5.Lookup(-844118097));
        ClearDocumentActions();
        return true;
    }
}
