/*
 * Adds to the handle a node setter, a document style, and release, close and reset steps.
 */
using System;

#nullable disable
internal interface IResourceScope : IResourceHandle, IDisposable
{
  void SetNode(CssStyleDeclaration p0);

  ICssStyleDeclaration GetDocument();

  void ReleaseDefault();

  void ReleaseKind(TextBoundary p0);

  void CloseDocument();

  void ResetDocument();
}
