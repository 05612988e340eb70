/*
 * Mutable holder of a node item array, its owner and an index.
 */
using System;

sealed class NodeEntry {
    public NodeItem[] Items;

    public NodeRef Owner;

    public int Index;
}
