/// <summary>
/// Holds named sections of bdu items, with name listing and an emptiness check.
/// </summary>
internal interface ISectionContainer {
  bool IsEmpty();
  string[] GetNames();
  void AddSection(string name, System.Collections.Generic.List<bdu> items);
}
