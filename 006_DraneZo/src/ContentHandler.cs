/// <summary>
/// Abstract handler that receives a DraneZo.Operators.BDC operator; subclasses decide what to do
/// with it.
/// </summary>
abstract class ContentHandler {
  internal abstract void HandleBeginMarked(DraneZo.Operators.BDC op);
}
