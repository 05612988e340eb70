/// <summary>
/// Resolves a string to another string and reports through CanResolve whether it can.
/// </summary>
internal interface IUrlResolver
{
  bool CanResolve();

  string Resolve(string p0);
}
