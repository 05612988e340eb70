/// <summary>
/// Turns raw text into wrapped adapters: LoadDocument parses it with ParseSession into a document
/// and LoadSource evaluates it with LookupService into a value. Each takes its path from the
/// adapter result. On a failed parse or lookup it reports a diagnostic with that path and hands
/// null to the matching Create method.
/// </summary>
internal static class DocumentLoader4
{
    public static IWrappedAdapter LoadDocument(ExecutionContext context, IAdapterResult result, string data)
    {
        // The path is fbya()'s LocalPath when fbya() is present, otherwise fbxy(). It is used both
        // for parsing and in the error messages.
        string text = ((result.fbya() != null) ? result.fbya().LocalPath : result.fbxy());
        ylk document = default(ylk);
        try
        {
            document = new ParseSession().bfmq(data, text);
        }
        catch (exa ex)
        {
            // exa failures get a message that includes ex.bkyq(). The catch for exa has to come
            // before System.Exception, or C# rejects it as unreachable.
            Diagnostics2.dxfx(context.alej(), string.Format(StringTable5.Lookup(-843790611), text, ex.bkyq()));
            document = null;
        }
        catch (System.Exception)
        {
            Diagnostics2.dxgn(context, (Value2)string.Format(StringTable5.Lookup(-843790688), text), default(CallSite));
            document = null;
        }

        return CreateDocument(context, document);
    }

    public static IWrappedAdapter CreateDocument(ExecutionContext context, ylk document)
    {
        return new jrt(context, context.alej(), document, document.bwfl.bpaf, false);
    }

    public static IWrappedAdapter LoadSource(ExecutionContext context, IAdapterResult result, string data)
    {
        // Unlike LoadDocument, there is no fallback to fbxy(). The path is null whenever fbya() is
        // null.
        string text = ((result.fbya() != null) ? result.fbya().LocalPath : null);
        Value2 value = default(Value2);
        try
        {
            value = new LookupService(context).bgnh(data);
        }
        catch (System.Exception)
        {
            Diagnostics2.dxgn(context, (Value2)string.Format(StringTable5.Lookup(-843790688), text), default(CallSite));
            value = null;
        }

        // The same path is computed again and passed on, so the wrapper gets null when fbya() is
        // null.
        return CreateSource(context, value, (result.fbya() != null) ? result.fbya().LocalPath : null);
    }

    public static IWrappedAdapter CreateSource(ExecutionContext context, Value2 value, string path)
    {
        return new zdj(context, context.alej(), value, path);
    }
}
