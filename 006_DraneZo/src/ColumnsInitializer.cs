/*
 * Fills Children with one GroupExpander per column of Context, in column order; every column must
 * be a GroupNode2, otherwise construction stops with an InvalidOperationException whose message
 * includes the context name.
 */
using System;

internal sealed class ColumnsInitializer : MatchRuleBase
{
    protected override void EnsureChildren()
    {
        var context = Context;
        Children = new IBoundsCheck[context.GetColumns().Count];
        for (int i = 0, count = context.GetColumns().Count; i < count; i++)
        {
            var group = (object)context.GetColumns()[i] as GroupNode2;
            if (group == null)
            {
                throw new System.InvalidOperationException(
                    String.Format(StringDecoder2.GetString(1580479960), context.GetName()));
            }

            Children[i] = new GroupExpander(group, context);
        }
    }
}
