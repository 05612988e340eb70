/*
 * Builds a balanced page tree from the nodes under a root. It collects them, checks that each
 * already has the key that will point to its parent, then groups them level by level under new
 * parent nodes holding at most maxKids each. It stops once no more than maxKids remain and returns
 * that top level. Each new parent records the number of leaves beneath it.
 */
using System.Collections.Generic;
using System.Text;

sealed class TableProcessor
{
    internal IMutableNodeList BuildPageTree(int maxKids, IElementNode root)
    {
        // An empty root gives an empty array without validation.
        if (root.IsEmpty())
            return PdfObjectFactory.CreateArray((DocumentContext)root);
        IMutableNodeList nodes = CollectNodes(root);
        ValidateNodes(nodes);
        DocumentContext context = (DocumentContext)root;
        List<PageTreeNode> parents = new List<PageTreeNode>();
        int count = nodes.GetCount();
        // Example with 25 nodes and maxKids 10: groups of 10, 7 and 8 give 3 parents, and since 3
        // is at most 10 the loop ends.
        while (maxKids < count)
        {
            parents.Clear();
            int start = 0;
            while (start < count)
            {
                int size = GetGroupSize(count, start, maxKids);
                PageTreeNode parent = new PageTreeNode(context);
                IMutableNodeList kids = parent.__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
                int total = 0;
                for (int i = 0; i < size; ++i)
                {
                    IStreamObject kid = nodes[start + i];
                    // Each kid is linked to its new parent under the same key that ValidateNodes
                    // requires.
                    kid.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580231945), (IStreamObject)parent);
                    kids.Add(kid);
                    // A leaf adds 1 and an inner node adds its stored count, so a parent's total
                    // equals the number of leaves below it.
                    total += CountLeaves(kid);
                }
                parent.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580219903), (IStreamObject)new NumericValue4((double)total));
                parents.Add(parent);
                start += size;
            }
            // The new parents replace the current level and become the nodes grouped on the next
            // pass.
            nodes.Clear();
            foreach (PageTreeNode parent in parents)
            {
                nodes.Add((IStreamObject)parent);
            }
            count = parents.Count;
        }
        return nodes;
    }
    
    void ValidateNodes(IMutableNodeList nodes)
    {
        StringBuilder missing = new StringBuilder(16);
        for (int i = 0; i < nodes.GetCount(); ++i)
        {
            if (!nodes[i].__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580231945)))
            {
                // Every offending position is added with a separator, so one exception lists all
                // the bad indices.
                missing.Append(i).Append(StringDecoder2.GetString(1580704150));
            }
        }
        if (missing.Length > 0)
        {
            string message = StringDecoder2.GetString(1580957197);
            throw new DraneZo.InvalidFileFormatException(message + missing.ToString());
        }
    }
    
    IMutableNodeList CollectNodes(IElementNode root)
    {
        // The root's level is compared with each node's owner, and owners at a different level are
        // collected once each and passed to the root after the walk.
        int level = root.GetWav().__n36ed031f86baed71a7a0b0b7();
        List<IElementNode> owners = new List<IElementNode>();
        IMutableNodeList result = PdfObjectFactory.CreateArray((DocumentContext)root);
        TreeEnumerator enumerator = new TreeEnumerator(root);
        while (enumerator.MoveNext())
        {
            if (enumerator.Current != null)
            {
                // Each non-null item is cast to PageTreeNode, so any other type throws
                // InvalidCastException.
                result.Add((IStreamObject)(PageTreeNode)(object)enumerator.Current);
                IElementNode owner = enumerator.Current.__nc05c6eb61ecbeee2378e10a7();
                if (owner.__n36ed031f86baed71a7a0b0b7() != level && !owners.Contains(owner))
                {
                    owners.Add(owner);
                }
            }
        }
        foreach (IElementNode owner in owners)
        {
            root.__nbf4de1c10f1baece75e16c6f().__n1baf642a5d1548acdc6a6f73((IChannelState)owner);
        }
        return result;
    }
    
    int CountLeaves(IStreamObject node)
    {
        string type = node.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580725613)].GetYuv().ToString();
        if (type == StringDecoder2.GetString(1580483708))
            return 1;
        if (type == StringDecoder2.GetString(1580717382))
            return node.__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1580219903)).GetSm().IntValue();
        // Only the two known type values are counted; any other type throws.
        throw new DraneZo.InvalidFileFormatException(StringDecoder2.GetString(1580957231));
    }
    
    int GetGroupSize(int count, int start, int maxKids)
    {
        int remaining = count - start;
        // Takes all the remaining nodes if they number at most 1.5 × maxKids, and if that is more
        // than maxKids, halves them instead. With 15 left and maxKids 10 this gives 7, leaving 8
        // for the last group.
        int size = remaining <= 1.5 * maxKids ? remaining : maxKids;
        if (size > maxKids)
        {
            size = remaining / 2;
        }
        return size;
    }
}
