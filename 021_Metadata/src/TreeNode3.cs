/// <summary>
/// A tree node with a parent link and a raw byte buffer. FindEntry returns the second item of an
/// Asn1Pair node whose exactly two items start with an ObjectIdentifierElement matching name, with
/// flag passed on to Matches. In every other case, including any node that is not an Asn1Pair, it
/// returns null.
/// </summary>
internal abstract class TreeNode3
  {
    private TreeNode3 parent;
    private byte[] data;
    public TreeNode3 GetParent()
    {
      return this.parent;
    }
    public void SetParent(TreeNode3 value)
    {
      this.parent = value;
    }
    public byte[] Data()
    {
      return this.data;
    }
    public void SetData(byte[] value)
    {
      this.data = value;
    }
    public TreeNode3 FindEntry(string name, bool flag)
    {
      Asn1Pair pair = this as Asn1Pair;
      if (pair == null)
        return null;
      if (pair.GetItems().Length == 2)
      {
        ObjectIdentifierElement identifier = pair.GetFirst() as ObjectIdentifierElement;
        if (identifier == null)
          return null;
        if (identifier.Matches(name, flag))
          return pair[1];
      }
      return null;
    }
  }
