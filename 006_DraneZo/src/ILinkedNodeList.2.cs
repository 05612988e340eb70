/*
 * Node list over ytv nodes: head, current, advance from a node, an lez tail, and a bulk Populate
 * step.
 */
using System.Runtime.CompilerServices;

       internal interface ILinkedNodeList
    {
        bool IsEmpty();
        IDocumentVisitor GetCursor();
        lez GetTail();
        void Populate(ywb source , lez tail , ytv[] nodes);
        ytv GetCurrent();
        ytv Advance(ytv node);
        ytv GetHead();
        void SetHead(ytv node);
    }
