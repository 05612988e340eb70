/*
 * Builds one matcher per child of Context, picking the matcher type from each child's index value
 * and passing the stored style resolver to each. Any child whose index value is unknown, or whose
 * runtime type does not fit that value, stops the build with an InvalidOperationException.
 */
using System;

internal sealed class ChildBuilder2 : MatchRuleBase
{
    readonly IStyleResolver4 _outlineConfig;

    internal ChildBuilder2(OffsetWriter doc, BuildOptions style, IStyleResolver4 outlineConfig)
        : base(doc, style)
    {
        _outlineConfig = outlineConfig;
    }

    protected override void EnsureChildren()
    {
        // The array is sized to the current child count, and slot i always matches child i.
        Children = new IBoundsCheck[Context.GetChildren().Count];
        for (int i = 0; i < Context.GetChildren().Count; i++)
        {
            int nodeType = Context.GetChildren()[i].GetIndexValue();
            switch (nodeType)
            {
                // Value 2 must be a DefaultName and value 3 a LabelProvider10; the cast through
                // object with "as" yields null on a mismatch, which throws with a message that
                // includes Context's code.
                case 2:
                    DefaultName outline = (object)Context.GetChildren()[i] as DefaultName;
                    if (outline == null)
                    {
                        throw new InvalidOperationException(String.Format(StringDecoder2.GetString(1580479960), Context.GetCode()));
                    }
                    Children[i] = new PatternMatcher4(outline, Context, Scope, _outlineConfig);
                    break;
                case 3:
                    LabelProvider10 tag = (object)Context.GetChildren()[i] as LabelProvider10;
                    if (tag == null)
                    {
                        throw new InvalidOperationException(String.Format(StringDecoder2.GetString(1580479960), Context.GetCode()));
                    }
                    Children[i] = new SequenceMatcher(tag, Context, Scope, _outlineConfig);
                    break;
                default:
                    // Any other index value throws, and the message carries both the code and the
                    // offending value.
                    throw new InvalidOperationException(String.Format(StringDecoder2.GetString(1580479884), Context.GetCode(), Context.GetChildren()[i].GetIndexValue()));

            }
        }
    }
}
