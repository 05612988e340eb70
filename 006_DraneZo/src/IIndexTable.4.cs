/// <summary>
/// Maps uint indices to keys and back, where one key may list several indices, with reset, compact,
/// rebuild, clear and validity checks.
/// </summary>
internal interface IIndexTable { pmm GetKeyByIndex(uint index); uint GetIndexByKey(pmm key); System.Collections.Generic.List<uint> GetIndicesFor(pmm key); System.Collections.Generic.List<uint> GetAllIndices(); void SetKey(uint index, pmm key); void Reset(); void Compact(); void Rebuild(); bool Contains(uint index); int GetCount(uint index); bool IsValid(uint index); int GetChecksum(); void Clear(); }
