/// <summary>
/// Holds a parent link, a next link, two separate names and a NodeGroup, and passes itself to an
/// IElementAppender when Accept is called.
/// </summary>
internal sealed class TreeNode2 : NodeBase2, IBinaryTree
{
    private IBinaryTree parent;
    private IBinaryTree next;
    private string nodeName;
    private string baseName;
    private NodeGroup font;

    public TreeNode2(string name)
      => SetName(name);

    public IBinaryTree Parent
    {
      get => parent;
      set => parent = value;
    }

    public IBinaryTree Next
    {
      get => next;
      set => next = value;
    }

    public string GetName2()
      => nodeName;

    public void SetName(string name)
      => nodeName = name;

    /// <summary>
    /// Returns baseName, set only by SetBaseName, not the name given to the constructor; that one
    /// comes from GetName2.
    /// </summary>
    public string GetName() => baseName;

    public void SetBaseName(string name) => baseName = name;

    public NodeGroup GetFont() => font;

    public void SetFont(NodeGroup value) => font = value;
    public override string ToString()
    {
        
  // Appends GetName2 to a resource string, so the text shown follows nodeName.
  return ResourceStrings.dsku(8710647) + GetName2();
    }

    public void Accept(IElementAppender appender)
      => appender.Append(this);
}
