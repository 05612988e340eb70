/// <summary>
/// Try-style resolution of dfu results by owx or object key within an olq context, plus an in-place
/// update and a resolved check.
/// </summary>
internal interface ITryResolver {
  bool TryResolve(olq context, owx key, out dfu result);
  bool TryUpdate(olq context, owx key, ref dfu result);
  bool TryResolveObject(olq context, object key, out dfu result);
  bool IsResolved(dfu result);
}
