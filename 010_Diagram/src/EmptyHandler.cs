/// <summary>
/// Holds no state and has only an empty constructor.
/// </summary>
internal sealed class EmptyHandler {

  #region 構築

  public EmptyHandler() {
  }

  #endregion
}
