/*
 * Tree-editing contract in which the builder, not the nodes, carries the operations: most methods
 * take IElementNode arguments. It creates nodes and reads structure through root, first, last,
 * indexed child, sibling, child count, index, depth, level, size and containment. It edits
 * structure through insert at an index, insert after, move before, remove, remove child at an
 * index, prepend, join and combine from a range, and it gets or sets labels, priorities, positions
 * and margin settings.
 */
using System.Runtime.CompilerServices;

       internal interface ITreeBuilder
    {
        void MoveBefore(IElementNode node , IElementNode reference);
        void SetRange(IElementNode node , int start , int end , IElementNode target);
        void SetPosition(IElementNode node , int position);
        void SetLabel(IElementNode node , string label);
        void SetPriority(IElementNode node , int priority);
        void InsertChild(IElementNode parent, int index, IElementNode child);
        void SetMargins(IElementNode node , IMarginSettings first , IMarginSettings second);
        int GetDepth(IElementNode node);
        int CountChildren(IElementNode node);
        int GetSize(IElementNode node);
        int GetPriority(IElementNode node);
        int GetLevel(IElementNode node);
        int IndexOf(IElementNode node);
        IElementNode Remove(IElementNode node);
        IElementNode Combine(IRangeDescriptor range , IMarginSettings first , IMarginSettings second , oq options);
        IElementNode GetRoot();
        IElementNode Join(IElementNode first , IElementNode second);
        IElementNode GetLastChild(IElementNode node);
        IMarginSettings GetKey(IElementNode node);
        IElementNode GetFirstChild(IElementNode node);
        IElementNode GetChild(IElementNode node , int index);
        IElementNode RemoveChild(IElementNode node , int index);
        IElementNode Prepend(IMarginSettings settings , IElementNode node);
        /// <summary>
        /// The four Create overloads combine an int kind, IMarginSettings and a label; the last
        /// overload takes settings only.
        /// </summary>
        IElementNode Create(int kind , IMarginSettings settings);
        IElementNode Create(int kind , IMarginSettings settings , string label);
        IElementNode Create(int kind , string label);
        IElementNode GetSibling(IElementNode node);
        IElementNode Create(IMarginSettings settings);
        void InsertAfter(IElementNode node , IElementNode reference);
        bool Contains(IElementNode node);
        string GetLabel(IElementNode node);
    }
