/// <summary>
/// Maps unsigned ids to kxm objects and back, with a generation number per id, reference id lists,
/// and maintenance calls for clearing, compacting and rebuilding.
/// </summary>
internal interface IObjectIndex {
  kxm GetObject(uint id);
  uint GetObjectId(kxm obj);
  System.Collections.Generic.List<uint> GetReferences(kxm obj);
  System.Collections.Generic.List<uint> GetAllIds();
  void AddObject(uint id, kxm obj);
  void Clear();
  void Compact();
  void Rebuild();
  bool Contains(uint id);
  int GetGeneration(uint id);
  bool Remove(uint id);
  int GetCount();
  void Dispose();
}
