/// <summary>
/// Stack of graphics states that saves, restores, snapshots and can be switched active.
/// </summary>
internal interface IGraphicsStateStack
{
  StateSnapshot GetState();

  void Save();

  void Restore();

  void SetActive(bool p0);
}
