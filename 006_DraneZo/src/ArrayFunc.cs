/// <summary>
/// Delegate that reduces an array of ActionList arguments to a single ActionList.
/// </summary>
internal delegate ActionList ArrayFunc(ActionList[] args);
