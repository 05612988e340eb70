/// <summary>
/// Three hooks: OnBeforeMove, HandleInput with timing values, and OnAfterMove.
/// </summary>
internal interface IStateMachine
{
  void OnBeforeMove();

  void HandleInput(ITimingValues timing);

  void OnAfterMove();
}
