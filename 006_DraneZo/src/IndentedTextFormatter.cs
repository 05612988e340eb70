using System;

internal sealed class IndentedTextFormatter : TextFilter
{
    /// <summary>
    /// Indents text by nesting depth. A depth of zero is treated as 1, so there is always at least
    /// one indent unit.
    /// </summary>
    public override string Format(string text, ScopeContext2 scope)
    {
        int depth = scope.GetCountF() == 0 ? 1 : scope.GetCountF();
        string indent = string.Empty;
        string result = string.Empty;

        if (scope.GetFlagL())
        {
            // Adds a marker for each level between the last recorded indent and the current one,
            // then moves the recorded indent forward; end offset grows by the marker width, 3 or
            // 2.
            for (int level = scope.GetIndent(); level < depth - 1; level++)
            {
                for (int i = 0; i < level; i++)
                {
                    result += StringDecoder2.GetString(1580726710);
                }
                if (scope.PeekFlag())
                {
                    result += StringDecoder2.GetString(1580264666);
                    scope.SetEndOffset(scope.GetEndOffset() + 3);
                }
                else
                {
                    result += StringDecoder2.GetString(1580264686);
                    scope.SetEndOffset(scope.GetEndOffset() + 2);
                }
            }
            for (int i = 0; i < depth - 1; i++)
            {
                result += StringDecoder2.GetString(1580726710);
            }
            if (scope.PeekFlag())
            {
                result += StringDecoder2.GetString(1580264675);
                scope.SetEndOffset(scope.GetEndOffset() + 3);
            }
            else
            {
                result += StringDecoder2.GetString(1580384012);
                scope.SetEndOffset(scope.GetEndOffset() + 2);
            }
            scope.SetIndent(depth);
        }

        for (int i = 0; i < depth; i++)
        {
            indent += StringDecoder2.GetString(1580726710);
        }

        // The pending-marker flag is used once: after the first call only the plain indent is
        // prefixed.
        if (scope.GetFlagL())
        {
            scope.SetFlagL(false);
        }
        else if (scope.GetIsEnabled())
        {
            result = indent;
        }

        string lineBreak = StringDecoder2.GetString(1580706464);
        string replacement = lineBreak + indent;
        result += text.Replace(lineBreak, replacement);
        // Drops the indent added after a trailing line break so the next call starts the line
        // cleanly.
        if (text.EndsWith(lineBreak, StringComparison.Ordinal))
        {
            result = result.Remove(result.Length - indent.Length);
        }
        return result;
    }
}
