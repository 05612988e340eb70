/// <summary>
/// Accepts any object through one untyped Accept call.
/// </summary>
internal interface IObjectAcceptor
{
  void Accept(object p0);
}
