/*
 * Visitor that writes one element from an image fill, a render context and its child nodes.
 */
using System.Collections.Generic;

internal interface IContextVisitor
{
  void WriteElement(ImageFill2 fill, RenderContext6 context, List<ChildNode2> children);
}
