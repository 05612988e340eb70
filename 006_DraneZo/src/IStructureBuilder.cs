/*
 * Builds a node tree for a structure: nodes and groups hang off a parent ref, while links, refs
 * and ranges need a NodeHandle, which CreateNode returns.
 */
using System.Collections.Generic;

interface IStructureBuilder {
    void Visit(StructureRef structure, List<INodeTree2> nodes);

    INodeTree2 CreateTree(StructureRef structure);

    NodeHandle CreateNode(ParentRef parent, NodeSpec spec);

    GroupHandle CreateGroup(ParentRef parent, GroupSpec spec);

    LinkHandle CreateLink(NodeHandle node, LinkSpec spec);

    RefHandle CreateRef(NodeHandle node, RefSpec spec);

    /// <summary>
    /// The two CreateRange overloads differ only in the spec type, A or B.
    /// </summary>
    RangeHandle CreateRange(NodeHandle node, RangeSpec range, RangeSpecA spec);

    RangeHandle CreateRange(NodeHandle node, RangeSpec range, RangeSpecB spec);
}
