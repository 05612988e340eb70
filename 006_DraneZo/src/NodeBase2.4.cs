/*
 * Extends IBinaryTree with a settable name and a settable NodeGroup.
 */
using DraneZo;

internal interface NodeBase2 : IBinaryTree
{
    string GetName();
    void SetName(string name);
    NodeGroup GetFont();
    void SetFont(NodeGroup font);
}
