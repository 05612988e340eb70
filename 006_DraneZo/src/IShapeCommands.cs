/// <summary>
/// Writable form of IPathCollection: sets the origin, each of the five ggj values and the close,
/// and can also append a close.
/// </summary>
internal interface IShapeCommands : IPathCollection {
  void SetOrigin(xcg origin);
  void SetFirst(ggj segment);
  void SetSecond(ggj segment);
  void SetThird(ggj segment);
  void SetFourth(ggj segment);
  void SetFifth(ggj segment);
  void SetClose(vfq close);
  void AppendClose(vfq close);
}
