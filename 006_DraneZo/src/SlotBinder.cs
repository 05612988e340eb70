/*
 * Builds one GroupMatchRule for each child of Context. Every child must report index value 2 and
 * be an ItemCollection17; anything else stops the build with an InvalidOperationException that
 * names the context's code.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class SlotBinder : MatchRuleBase
{
    private readonly IStyleResolver4 styleResolver;
    internal SlotBinder(OffsetWriter writer, BuildOptions options, IStyleResolver4 resolver)
        : base(writer, options)
    {
        styleResolver = resolver;
    }
    protected override void EnsureChildren()
    {
        Children = new IBoundsCheck[Context.GetChildren().Count];
        for (int i = 0; i < Context.GetChildren().Count; i++)
        {
            if (Context.GetChildren()[i].GetIndexValue() == 2)
            {
                ItemCollection17 collection = Context.GetChildren()[i] as ItemCollection17;
                if (collection == null)
                {
                    // A child with the right index value but the wrong type throws here.
                    throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580479960), (object)Context.GetCode()));
                }
                Children[i] = new GroupMatchRule(collection, Context, Scope, styleResolver);
                continue;
            }
            // Any other index value throws, and the message includes that value.
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580479884), (object)Context.GetCode(), (object)Context.GetChildren()[i].GetIndexValue()));
        }
    }
}
