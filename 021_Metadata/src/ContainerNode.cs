/// <summary>
/// Keeps an array of child nodes set from outside and reads it by index, first or last; those reads
/// throw unless the array has been set and is non-empty.
/// </summary>
internal abstract class ContainerNode : TreeNode3
{
    private TreeNode3[] _atoms;

    public TreeNode3[] GetChildren()
    {
        return _atoms;
    }

    public void SetChildren(TreeNode3[] value)
    {
        _atoms = value;
    }

    public TreeNode3 this[int i]
    {
        get { return GetChildren()[i]; }
    }

    public TreeNode3 GetFirst()
    {
        return GetChildren()[0];
    }

    public TreeNode3 GetLast()
    {
        return GetChildren()[_atoms.Length - 1];
    }
}
