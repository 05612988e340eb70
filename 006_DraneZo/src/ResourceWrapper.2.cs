/// <summary>
/// Adapts a FontDescriptor to ITextResource by forwarding each call to the descriptor fixed at
/// construction. The first getter calls the descriptor's same-named method, and GetValue returns
/// the result of its __n7cc067ad6289d4f71cc22ddd.
/// </summary>
internal sealed class ResourceWrapper : ITextResource
{
  private readonly FontDescriptor target;

  public ResourceWrapper(FontDescriptor target) => this.target = target;

  [System.Runtime.CompilerServices.SpecialName]
  public string __n4c8fdbccf77d499cc8d0dced()
  {
    return this.GetTarget().__n4c8fdbccf77d499cc8d0dced();
  }

  [System.Runtime.CompilerServices.SpecialName]
  public string GetValue()
  {
    return this.GetTarget().__n7cc067ad6289d4f71cc22ddd();
  }

  [System.Runtime.CompilerServices.SpecialName]
  public FontDescriptor GetTarget() => this.target;
}
