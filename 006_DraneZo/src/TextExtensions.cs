/*
 * Extension helpers: Normalize replaces a PageCacheHost or AdvanceOperator with a new processor
 * built from its source and settings, and the other methods read characters at the start or end of
 * a text span.
 */
using System.Linq;

internal static class TextExtensions
{
    public static RenderProcessorBase Normalize(this RenderProcessorBase a)
    {
        PageCacheHost cacheHost;
        if ((cacheHost = (a as PageCacheHost)) != null)
        {
            return a.Owner().GetProcessorFactory().Create(cacheHost.GetSource(), cacheHost.GetSettings());
        }
        AdvanceOperator advance;
        if ((advance = (a as AdvanceOperator)) != null)
        {
            return a.Owner().GetProcessorFactory().Create(advance.GetSource(), advance.GetSettings());
        }
        return a;
    }

    public static char FirstChar(this DiagnosticContext a)
    {
        return a.GetResolvedOwner()[0];
    }

    public static char LastChar(this DiagnosticContext a)
    {
        // The index is the location length minus one, so a span of length 5 reads index 4.
        return a.GetResolvedOwner()[a.GetLocation().GetLength() - 1];
    }

    public static bool EndsWithNewline(this TreeNode18 a)
    {
        VisitableElement last = a.TrailingItems().LastOrDefault<VisitableElement>();
        // This is a direct cast, so a last trailing item that is not a FormulaNode throws
        // InvalidCastException.
        return last != null && ((FormulaNode)last).EndsWithNewline();
    }

    public static bool EndsWithNewline(this FormulaNode a)
    {
        if (a.GetSettings().GetLength() == 0)
        {
            return false;
        }
        bool result;
        using (TextBuffer buffer = a.GetSource().Slice(a.GetSettings()))
        {
            // An empty slice reads index 0 instead of -1.
            int index = (buffer.Length() == 0) ? 0 : (buffer.Length() - 1);
            char c = buffer[index];
            result = (c == '\n' || c == '\r');
        }
        return result;
    }
}
