/// <summary>
/// Extension methods that read declaration data for a node. When the node's tag holds an
/// ObjectCollector, they return its stored table, objects or entries; otherwise they build the data
/// fresh from a DeclarationTable.
/// </summary>
internal static class PathExtensions {
    internal static DeclarationTable GetDeclarationTable(this NodeBase4 node) {
        if (node.GetTag() is ObjectCollector) {
            return ((ObjectCollector)node.GetTag()).Document();
        }
        // Built with both flags false, and not stored on the node, so each call without a
        // collector builds a new table.
        return DeclarationTable.Build(node, false, false);
    }
    internal static System.Collections.Generic.List<CachedString> GetObjects(this NodeBase4 node, DeclarationTable table) {
        System.Collections.Generic.List<CachedString> result;
        if (node.GetTag() is ObjectCollector) {
            result = ((ObjectCollector)node.GetTag()).Objects();
        } else {
            // A new list is filled on every call without a collector, so repeated calls repeat the
            // collection work.
            result = new System.Collections.Generic.List<CachedString>();
            ObjectCollector.CollectObjects(table, result);
        }
        return result;
    }
    internal static System.Collections.Generic.List<ObjectCollector.ObjectEntry> GetEntries(this NodeBase4 node, DeclarationTable table) {
        System.Collections.Generic.List<ObjectCollector.ObjectEntry> result;
        if (node.GetTag() is ObjectCollector) {
            result = ((ObjectCollector)node.GetTag()).Entries();
        } else {
            result = new System.Collections.Generic.List<ObjectCollector.ObjectEntry>();
            ObjectCollector.CollectEntries(table, result);
        }
        return result;
    }
}
