/// <summary>
/// Resolves a dyr request into a zzh stream.
/// </summary>
internal interface IStreamResolver
{
  zzh ResolveStream(dyr request);
}
