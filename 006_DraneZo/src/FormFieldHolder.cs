/*
 * Holds a source node's resolved content in one of three shapes: a list when the source yields a
 * node list, a single resolved element when it yields only channel state, or nothing. HasValues
 * tells the list shape apart from the others. SingleValue is null in both the list shape and the
 * empty shape.
 */
using System;

using System.Collections.Generic;


internal sealed class FormFieldHolder : IItemCollection2
{
    private IStreamObject source;

    private ITreeNode singleValue;

    private List<ITreeNode> values;

    public FormFieldHolder()
    {
        source = null;
        singleValue = null;
        values = null;
    }

    public FormFieldHolder(IStreamObject source, IContentSource resolver)
    {
        this.source = source;
        IMutableNodeList items = source.GetSdl();
        IChannelState state;
        if (items != null)
        {
            singleValue = null;
            values = new List<ITreeNode>();
            foreach (IStreamObject item in items)
            {
                if ((state = item.GetWav()) != null)
                {
                    values.Add(resolver.ResolveElement(state));
                }
                else
                {
                    // An item with no state still gets an EmptyNode, so list positions match the
                    // source items one for one.
                    values.Add(new EmptyNode());
                }
            }

            return;
        }

        // Reached only when the source has no node list.
        if ((state = source.GetWav()) != null)
        {
            values = null;
            singleValue = resolver.ResolveElement(state);
            return;
        }

        singleValue = null;
        values = null;
    }

    public List<ITreeNode> Values()
    {
        return values;
    }

    public ITreeNode SingleValue()
    {
        return singleValue;
    }

    public Boolean HasValues()
    {
        return values != null;
    }
}
