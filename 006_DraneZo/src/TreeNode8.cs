/*
 * Plain tree node holding position, size, flags and text, linked by first child and next sibling.
 * ToString returns Text.
 */
using System;

internal sealed class TreeNode8
{
    public int Offset;
    public int Length;
    public int Width;
    public int Height;
    public int Flags;
    public string Text;
    public TreeNode8 FirstChild;
    public TreeNode8 NextSibling;

    public override string ToString()
    {
        return this.Text;
    }

    public static TreeNode8 Create(int hint)
    {
        return new TreeNode8();
    }
}
