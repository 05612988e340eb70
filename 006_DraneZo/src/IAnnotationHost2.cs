/*
 * Node contract that adds bounds, origin and numeric settings accessors to the tree, document-node
 * and child contracts.
 */
using DraneZo;

internal interface IAnnotationHost2 : ITreeNode2, IDocumentNode3, IChildCollection
{
  IOptionSet GetBounds();

  IOptionSet GetOrigin();

  INumericValue GetSettings();
}
