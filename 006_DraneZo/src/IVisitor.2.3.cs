/*
 * Generic visitor that passes a TContext through every call. Leaf and pair visits return bool,
 * while node, list, value and the Type-carrying typed visits return nothing.
 */
using System;

internal interface IVisitor<TContext>
{
    bool VisitLeaf(onv node, TContext context);

    bool VisitPair(onv first, onv second, TContext context);

    bool VisitPair(fpq first, onv second, TContext context);

    void VisitNode(onv node, TContext context);

    void VisitTypedPair(onv node, Type firstType, Type secondType, TContext context);

    void VisitList(onv node, TContext context);

    void VisitTyped(onv node, Type type, TContext context);

    void VisitValue(onv node, TContext context);
}
