/// <summary>
/// Region that can be reset, normalized, copied from another region, counted, and tested for a
/// named part or a point.
/// </summary>
interface IRegion {
  void Reset();
  bool Contains(string name);
  bool Contains(float x, float y);
  void Normalize();
  void CopyFrom(IRegion other);
  int GetCount();
}
