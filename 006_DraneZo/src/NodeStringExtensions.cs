/*
 * Builds one string from a sequence of nodes. For each node it appends the code point from bnyx,
 * converted by CharClassifier2, then does the same for each direct child from bnyz, so only one
 * level of children is visited.
 */
using System.Collections.Generic;
using System.Text;

internal static class NodeStringExtensions
{
    public static string JoinNodeValues(this IEnumerable<TreeNode3> nodes)
    {
        StringBuilder stringBuilder = StringBuilderPool.funb();
        foreach (TreeNode3 node in nodes)
        {
            AppendValue(stringBuilder, node.bnyx());
            if (node.bnyz() != null && node.bnyz().Count > 0)
            {
                foreach (TreeNode3 child in node.bnyz())
                {
                    AppendValue(stringBuilder, child.bnyx());
                }
            }
        }

        string result = stringBuilder.ToString();
        // The builder goes back to the pool only after ToString has copied its contents.
        StringBuilderPool.func(stringBuilder);
        return result;
    }

    private static void AppendValue(StringBuilder stringBuilder, int value)
    {
        stringBuilder.Append(CharClassifier2.CodePointToString(value));
    }
}
