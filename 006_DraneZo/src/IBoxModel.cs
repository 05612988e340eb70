/*
 * Get and set pairs for inner and outer BoxEdges and for margin and padding BoxSpacing; each
 * setter takes the same type its getter returns.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IBoxModel
{
  BoxEdges GetInnerBox();

  void SetInnerBox(BoxEdges p0);

  BoxEdges GetOuterBox();

  void SetOuterBox(BoxEdges p0);

  BoxSpacing GetMargin();

  void SetMargin(BoxSpacing p0);

  BoxSpacing GetPadding();

  void SetPadding(BoxSpacing p0);
}
