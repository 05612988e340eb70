/*
 * Declares an enumerable, indexed collection of INode items with a count, an array copy, insert,
 * add and removal by index.
 */
using System.Collections.Generic; using System.Runtime.CompilerServices; using System;
#pragma warning disable

internal interface INodeCollection : System.Collections.Generic.IEnumerable<INode> { int GetCount(); INode this[int index] { get; } INode[] ToNodeArray(); void Insert(INode node); void Add(INode node); void RemoveAt(int index); }
