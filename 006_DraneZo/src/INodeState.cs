/// <summary>
/// Per-node range holder with settable style, box, active flag and border, a read-only layout, and
/// Clone.
/// </summary>
internal interface INodeState : IRangeHolder {
  ftl GetStyle();
  void SetStyle(ftl style);
  yvk GetLayout();
  lvy GetBox();
  void SetBox(lvy box);
  bool IsActive();
  void SetActive(bool active);
  bfu GetBorder();
  void SetBorder(bfu border);
  INodeState Clone();
}
