/*
 * DOM range operations on nodes: set a start and an end, expand, compare two nodes with a filter
 * and depth flag, select with a filter, and collapse.
 */
using System.Runtime.CompilerServices;

internal interface IRangeOperations
    {
        void SetRange(DomNode start, DomNode end);

        void Expand(DomNode node);

        void Compare(DomNode first, DomNode second, NodeFilter filter, bool deep);

        void Select(DomNode node, NodeFilter filter);

        void Collapse(DomNode node);
    }
