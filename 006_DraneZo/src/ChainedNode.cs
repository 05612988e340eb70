/*
 * A tree node that holds a stream value and a parent link. Its lookups walk up the parent chain:
 * one climbs to the root and casts it to a content source, and one finds the first node on the
 * chain whose value's named map yields a channel state.
 */
using System.Collections.Generic;
using System.Text;

internal abstract class ChainedNode : ITreeNode
{
    private IStreamObject value = null;
    private ITreeNode parent = null;
    public ChainedNode(IStreamObject a, ITreeNode b)
    {
        this.value = a;
        this.parent = b;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual IStreamObject GetValue()
    {
        return value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual ITreeNode GetParent()
    {
        return parent;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual IChannelState __nedd4ee8a63a308964eaac03a()
    {
        // Returns null when there is no value, when its map is null, or when the map lacks the
        // decoded key.
        if (value != null)
        {
            INamedValueMap a = value.__na9da9eac0c02df734c1add76();
            if (a != null)
            {
                if (a.ContainsKey(StringDecoder2.GetString(1581033136)))
                    return a[StringDecoder2.GetString(1581033136)].GetWav();
            }
        }

        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual IContentSource GetState()
    {
        // Climbs to the topmost node, and the result is null if that root is not an
        // IContentSource.
        ITreeNode a = this;
        while (a.GetParent() != null)
            a = a.GetParent();

        return a as IContentSource;
    }

    public virtual List<ITreeNode> GetChildren()
    {
        return new List<ITreeNode>();
    }

    /// <summary>
    /// Получить атрибут из данного элемента или любого предка
    /// </summary>

    public virtual IChannelState GetFirstSelection()
    {
        IChannelState a = null;
        ITreeNode b = this;
        // Checks this node first, so its own state wins over any ancestor's. The loop stops at the
        // first non-null result or after the root has been checked.
        do
        {
            a = b.__nedd4ee8a63a308964eaac03a();
            b = b.GetParent();
        } while (a == null && b != null);

        return a;
    }
}
