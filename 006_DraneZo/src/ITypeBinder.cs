/// <summary>
/// Tries to bind a member to a Type, updating the type through a ref parameter and returning
/// whether it succeeded.
/// </summary>
internal interface ITypeBinder
{
  bool TryBindType(mgb member, ref System.Type type);
}
