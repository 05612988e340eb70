/*
 * COM-visible access point for a document's pages, metadata, resources and outline, plus two
 * Attach overloads.
 */
using System.Runtime.InteropServices;
#nullable disable

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Interface)]
internal interface IDocumentAccessor2
{
  opi GetPages();

  ode GetMetadata();

  mus GetResources();

  awt GetOutline();

  void Attach(BaseVisitor p0);

  void Attach(pks p0);
}
