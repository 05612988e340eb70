/*
 * Registry that maps uint ids to objects. One object can map to several ids through GetIds, and
 * reference counts and free checks are kept per id.
 */
using System.Collections.Generic;

internal interface IObjectRegistry
{
  RegistryObject GetObject(uint id);

  uint GetId(RegistryObject item);

  List<uint> GetIds(RegistryObject item);

  List<uint> GetAllIds();

  void Register(uint id, RegistryObject item);

  void Reset();

  void Clear();

  void Compact();

  bool Contains(uint id);

  int GetRefCount(uint id);

  bool IsFree(uint id);

  int GetCount();

  void Rebuild();
}
