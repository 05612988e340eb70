/*
 * Static registry that maps GUIDs to ClassIdTable instances, with a shared lock object. Each table
 * maps int keys to ushort ids, keeps its owner, and starts its next-id counter at zero.
 */
using System;
using System.Collections.Generic;

internal static partial class ClassIdRegistry
{
    private static readonly Dictionary<Guid, ClassIdTable> tables = new Dictionary<Guid, ClassIdTable>();
    private static readonly object syncRoot = new object();

    private sealed partial class ClassIdTable
    {
        private readonly Dictionary<int, ushort> ids;
        private ushort nextId;

        internal ClassIdTable(ElementNodeBase owner)
        {
            ids = new Dictionary<int, ushort>();
            nextId = 0;
            this.owner = owner;
        }
    }
}
