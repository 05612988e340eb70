/*
 * Visitor with one Visit overload per node type, nine in all; the argument's compile-time type
 * picks the overload.
 */
using System.Runtime.CompilerServices;

       internal interface IVisitor5
    {
        void Visit(qni node);
        void Visit(qzn node);
        void Visit(epn node);
        void Visit(etd node);
        void Visit(nya node);
        void Visit(iwa node);
        void Visit(aapt node);
        void Visit(jqd node);
        void Visit(bdk node);
    }
