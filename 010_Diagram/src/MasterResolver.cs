/*
 * Resolves a content node against a master when the source is a TreeNode3 whose value is a
 * TreeNode2. The target is then replaced by the node the resolver's options return for that value,
 * and the original target becomes its child. One named attribute's text then moves from the
 * original node to the new target. Any other source returns the target unchanged.
 */
using System;

internal sealed class MasterResolver : FormatHandler
{
    internal MasterResolver()
        : this(new TreeNode3())
    {
    }

    internal MasterResolver(object source)
        : base(source, StringTable.GetString2(-231427386))
    {
    }

    public override TreeNode2 Resolve(ContentResolver resolver, object source, TreeNode2 target)
    {
        TreeNode3 root = source as TreeNode3;
        if ((root != null) && root.GetValue() != null)
        {
            if (root.GetValue() is TreeNode2)
            {
                TreeNode2 node = target;
                target = resolver.GetOptions().__n20150e741f29d3b8e24d0685(root.GetValue() as TreeNode2, true);
                target.AppendChild(node);

                string dataRefs = node.GetChildCollection().xjp(StringTable.GetString2(-231419561)) != null
                    ? node.GetChildCollection().xjp(StringTable.GetString2(-231419561)).TextValue : null;
                if (!String.IsNullOrEmpty(dataRefs))
                {
                    if ((object)target is AttributeNode)
                    {
                        ((AttributeNode)(object)target).SetValue(StringTable.GetString2(-231419561), dataRefs);
                    }

                    // Runs whenever the text was non-empty, whether or not it was copied to the
                    // new target above.
                    node.GetChildCollection().xjr(StringTable.GetString2(-231419561));
                }
            }
        }
        return target;
    }
}
