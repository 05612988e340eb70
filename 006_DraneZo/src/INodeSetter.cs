/*
 * Sets a wex item either by integer index or by string name.
 */
using DraneZo;

internal interface INodeSetter
{
    void SetItem(int index, wex value);
    void SetItem(string name, wex value);
}
