/// <summary>
/// Builds content into item groups for the header, footer and body. It takes appended or replaced
/// content and offers start, end and separator markers, each with a check for whether it is
/// present.
/// </summary>
internal interface IContentBuilder2 : ILayoutNode, eyo
{
  int AppendContent(int index, liv content);

  void SetContent(ib content);

  wnc GetStartMarker();

  bool HasStartMarker();

  wnc GetEndMarker();

  bool HasEndMarker();

  wnc GetSeparator();

  bool HasSeparator();

  nys GetHeaderItems();

  nys GetFooterItems();

  nys GetBodyItems();
}
