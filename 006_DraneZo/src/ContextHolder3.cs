/*
 * Keeps the IImageSource2 passed to the constructor and hands it back unchanged from Owner.
 */
using System;
internal sealed class ContextHolder3 : ResourceHolderBase, IElementVisitor2, ComponentBase, IDisposable
{
  private IImageSource2 owner;
  public ContextHolder3(IImageSource2 source)
  {
    owner = source;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public IImageSource2 Owner()
  {
    return this.owner;
  }
}
