/// <summary>
/// Creates matrix resources by delegating every request to the base default.
/// </summary>
internal sealed class ResourceFactory : FactoryBase3<IMatrix>
{
  protected override IMatrix Create(IRenderContext3 A_0, string A_1)
  {
    return this.CreateDefault(A_0, A_1);
  }
}
