/// <summary>
/// Abstract action with a paired Begin and End step that subclasses implement.
/// </summary>
internal abstract class ActionBase2 {
  public abstract void Begin();
  public abstract void End();
}
