/// <summary>
/// Tests whether a tbu target can be visited.
/// </summary>
internal interface IVisitorCheck {
  bool CanVisit(global::tbu target);
}
