/*
 * Copies, moves, inserts, removes and deletes child nodes; Subscribe registers a mutator and
 * returns an IDisposable.
 */
using System;

internal interface INodeEditor
{
    void Copy(ChildNode source, ChildNode target);
    void Delete(ChildNode node);
    void Move(ChildNode node, ChildNode target, yud position, bool keepOriginal);
    void Insert(ChildNode node, yud position);
    void Remove(ChildNode node);
    IDisposable Subscribe(IDomMutator mutator);
}
