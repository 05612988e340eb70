/// <summary>
/// Append is overloaded for five element types: hxn, TreeNode2, rru, aahr and yvn.
/// </summary>
internal interface IElementAppender
{
    void Append(hxn element);
    void Append(TreeNode2 element);
    void Append(rru element);
    void Append(aahr element);
    void Append(yvn element);
}
