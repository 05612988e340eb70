    /// <summary>
    /// Finds which keyed node in a list has a key range containing a given key, using a linear scan
    /// in list order. Nodes are rebuilt through root.Attach each time they are accessed, by both
    /// the indexer and FindRange.
    /// </summary>
    internal sealed class RangeLookup<TKey>
        where TKey : System.IComparable
    {
        private IMutableNodeList nodes;
        private KeyedTreeNode<TKey> root;

        public RangeLookup(KeyedTreeNode<TKey> rootNode, IMutableNodeList nodeList)
        {
            nodes = nodeList;
            root = rootNode;
        }

        public KeyedTreeNode<TKey> FindRange(TKey key)
        {
            return FindRange((key), false);
        }

        public KeyedTreeNode<TKey> FindRange(TKey key, bool includeOutside)
        {
            // The scan returns the first match, and both bounds are inclusive: a key matches when
            // it lies between gnao and gnam.
            for (int i = 0; i < nodes.GetCount(); i++)
            {
                KeyedTreeNode<TKey> t = GetNode(i);

                if (KeyedTreeNode<TKey>.CompareKeys(key, t.GetRange().gnao()) >= 0)
                {
                    if (KeyedTreeNode<TKey>.CompareKeys(key, t.GetRange().gnam()) <= 0)
                        return t;
                }

                // With includeOutside, a key below the first node's gnao returns the first node,
                // and a key above the last node's gnam returns the last node. For example, with
                // ranges [10,20] and [30,40], key 5 gives the first node, 45 gives the second, and
                // 25 still gives null because gaps between ranges are never filled.
                if (includeOutside)
                {
                    if (i == 0)
                        if (KeyedTreeNode<TKey>.CompareKeys(key, t.GetRange().gnao()) < 0)
                            return t;

                    if (i == nodes.GetCount() - 1)
                        if (KeyedTreeNode<TKey>.CompareKeys(key, t.GetRange().gnam()) > 0)
                            return t;
                }
            }
            return null;
        }

        private KeyedTreeNode<TKey> GetNode(int index)
        {
            return root.Attach(nodes[index].GetWav(), root);
        }

        public KeyedTreeNode<TKey> this[int index]
        {
            get
            {
                return GetNode((index));
            }
        }

        public int RangeCount()
        {
            return nodes.GetCount();
        }
    }
