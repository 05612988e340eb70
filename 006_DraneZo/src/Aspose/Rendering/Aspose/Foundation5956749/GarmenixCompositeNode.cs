using System.Collections;
using System.Collections.Generic;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Composite node.
    /// </summary>
    [System.Serializable]
    internal abstract class GarmenixCompositeNode : GarmenixNode
    {
        /// <summary>
        /// Owned child list; every node added through this class has its parent set to this node.
        /// </summary>
        private readonly List<GarmenixNode> mChildren = new List<GarmenixNode>();

        /// <summary>
        /// Initialize a new instance of the GarmenixCompositeNode class.
        /// </summary>
        protected GarmenixCompositeNode()
        {
        }

        /// <summary>
        /// Accepts provided visitor object.
        /// </summary>
        /// <param name="visitor">Visitor oblect.</param>
        public override void Accept(lfo visitor)
        {
            // Children are visited in list order, which is their drawing order.
            for (int i = 0; i < mChildren.Count; i++)
            {
                GarmenixNode node = mChildren[i];
                node.Accept(visitor);
            }
        }

        /// <summary>
        ///  Inserts node at position.
        /// </summary>
        /// <param name="index">Node index to insert at.</param>
        /// <param name="node">Node object to insert.</param>
        public void Insert(int index, GarmenixNode node)
        {
            // The parent is set but the node is not removed from any earlier parent, so moving a
            // node requires removing it first.
            node.SetParent(this);
            mChildren.Insert(index, node);
        }

        /// <summary>
        /// Adds node.
        /// </summary>
        /// <param name="node">Node to add.</param>
        /// <returns>New node index.</returns>
        public int Add(GarmenixNode node)
        {
            node.SetParent(this);
            // The IList form of Add is used because it returns the new index.
            return ((IList)mChildren).Add(node);
        }

        /// <summary>
        /// Removes specified subnode.
        /// </summary>
        /// <param name="node">Node to remove.</param>
        public void Remove(GarmenixNode node)
        {
            int i = mChildren.IndexOf(node);
            if (i != -1)
            {
                // The parent link is cleared only when the node was actually found.
                node.SetParent(null);
                mChildren.RemoveAt(i);
            }
        }

        /// <summary>
        /// Adds node array.
        /// </summary>
        /// <param name="nodes">Nodes to add.</param>
        public void AddRange(GarmenixNode[] nodes)
        {
            for (int i = 0; i < nodes.Length; i++)
                Add(nodes[i]);
        }

        /// <summary>
        /// Removes all subnodes.
        /// </summary>
        public void Clear()
        {
            // Children keep their parent reference after Clear, unlike with Remove.
            mChildren.Clear();
        }

        /// <summary>
        /// Gets child node at specified index.
        /// </summary>
        public GarmenixNode this[int index]
        {
            get { return mChildren[index]; }
        }

        /// <summary>
        /// Gets number of children nodes.
        /// </summary>
        public int GetChildCount()
        {
            return mChildren.Count;
        }
        internal int IndexOf(GarmenixNode node)
        {
            return mChildren.IndexOf(node);
        }
    }
}
