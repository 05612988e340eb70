/*
 * Formats four arguments into one text, with a prefix, a shared separator between the arguments
 * and a suffix, then pairs that text with the scope's color.
 */
using System.Text;

internal sealed class StringConcatFunction : ExpressionBase
{
    public override int ParameterCount()
    {
        return 4;
    }
    public override IBlendResult Evaluate(
            IBlendResult[] args, RenderContext5 evaluationContext)
    {
        StringBuilder buf = new StringBuilder();
        object[] parts =
        {
            StringTable5.Lookup(-843838927), args[0], StringTable5.Lookup(-844753871),
            args[1], StringTable5.Lookup(-844753871), args[2], StringTable5.Lookup(-844753871),
            args[3], StringTable5.Lookup(-844758521)
        };
        buf.Append(string.Concat(parts));
        ColorValue4 color = null;
        // Without a context or a scope, the color stays null and is passed on as null.
        if (evaluationContext != null && evaluationContext.GetScope() != null)
        {
            color = evaluationContext.GetScope().GetColor();
        }
        return ThemeColor.Create(color, buf.ToString());
    }
}
