/*
 * Builds and splits separator-joined paths of child indexes that locate a TreeNode3 within its
 * tree.
 */
namespace Aspose.Diagram
{
    using System;

    internal sealed class NodeNameHelper
    {
        public static char Separator = '.';

        public NodeNameHelper()
        {
        }

        public static string GetPath(TreeNode3 node)
        {
            string text1 = string.Empty;
            if (node != null)
            {
                // Walks up to the root, formatting each level's index within its parent together
                // with the separator and the path built so far.
                for (TreeNode3 parent = node.GetParentNode(); parent != null; parent = node.GetParentNode())
                {
                    int num1 = parent.IndexOfChild(node);
                    text1 = string.Format(StringTable.GetString2(-231421975), num1, Separator, text1);
                    node = parent;
                }
            }
            // Trims a trailing separator; a null node or a root node gives an empty string.
            if ((text1.Length > 1) && text1.EndsWith(Separator.ToString()))
            {
                text1 = text1.TrimEnd(new char[] { Separator });
            }
            return text1;
        }

        public static string GetParentPath(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // "0.2.1" gives "0.2"; a path with no separator gives an empty string; null or
                // empty input gives null.
                int num1 = path.LastIndexOf(Separator);
                if (num1 >= 0)
                {
                    return path.Substring(0, num1);
                }
                if (path.Length > 0)
                {
                    return string.Empty;
                }
            }
            return null;
        }
    }
}
