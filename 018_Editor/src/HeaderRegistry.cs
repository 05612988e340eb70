/*
 * Static map from GUIDs to header and footer node lists, guarded by a lock object; each ChildLists
 * starts with two empty lists.
 */
using System;
using System.Collections.Generic;

internal static partial class HeaderRegistry {
    private static readonly Dictionary<Guid, HeaderRegistry.ChildLists> registry = new Dictionary<Guid, HeaderRegistry.ChildLists>();

    private static readonly object syncRoot = new object();

    private sealed partial class ChildLists {
        internal ChildLists() {
            SetHeaders(new List<ContentNode>());
            SetFooters(new List<ContentNode>());
        }
    }
}
