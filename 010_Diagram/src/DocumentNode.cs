/// <summary>
/// A node holding an index and a BOOL flag, with a NodeBinding that ties it into a parent
/// ParentContext under a fixed display name.
/// </summary>
internal sealed class DocumentNode {

  private ParentContext binding;

  private int index;
  private Aspose.Diagram.BOOL flag;

  #region 構築

  public DocumentNode(ParentContext e) {
    binding = new DocumentNode.NodeBinding(this, e);
  }

  #endregion 構築

  #region プロパティ

  public int Index() {
    return index;
  }

  public void Index(int e) {
    index = e;
  }

  public Aspose.Diagram.BOOL Flag() {
    return flag;
  }

  public void Flag(Aspose.Diagram.BOOL newvalue) {
    flag = newvalue;
  }

  #endregion プロパティ

  /// <summary>
  /// Always false; nothing here can hide the node.
  /// </summary>
  internal bool IsHidden() {
    return false;
  }

  internal ParentContext GetBinding() {
    return binding;
  }

  internal string DisplayName() {
    return StringTable.GetString2(-231466503);
  }

  /// <summary>
  /// Passes the owner's display name and the parent to ParentContext and keeps a reference to the
  /// owner.
  /// </summary>
  internal sealed class NodeBinding : ParentContext {

    private DocumentNode owner;
    internal NodeBinding(DocumentNode e, ParentContext f) : base(e.DisplayName(), f) {
      owner = e;
    }
    internal NodeBinding(DocumentNode e) : this(e, (ParentContext)null) {
    }
  }

}
