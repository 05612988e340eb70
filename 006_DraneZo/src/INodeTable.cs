using System.Collections.Generic;

/// <summary>
/// Table of ljx nodes keyed by uint that maps nodes back to ids and tracks children, roots, depth
/// and count, with clear, compact, rebuild and reset.
/// </summary>
internal interface INodeTable
{
    ljx GetNode(uint key);
    uint GetNodeId(ljx node);
    List<uint> GetChildIds(ljx node);
    List<uint> GetRootIds();
    void SetNode(uint key, ljx node);
    void Clear();
    void Compact();
    void Rebuild();
    bool HasNode(uint key);
    int GetDepth(uint key);
    bool IsRoot(uint collectionKey);
    int GetCount();
    void Reset();
}
