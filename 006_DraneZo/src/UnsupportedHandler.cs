/*
 * Serves as the shared adapter for unsupported operations. Obtaining a base URI or wrapping
 * reports a diagnostic and returns null. Resolve ignores the uri and builds a bare result from the
 * key's own base URI.
 */
using System;

sealed class UnsupportedHandler : IAdapter
{
    public static readonly IAdapter Instance = new UnsupportedHandler();

    internal Uri GetBaseUri()
    {
        Diagnostics2.Report(StringTable5.Lookup(-843790869), null);
        return null;
    }

    public IAdapterResult Resolve(string uri, ExportKey key)
    {
        return new IAdapterResult(key, key.GetBaseUri(), null, AdapterMode.Bare);
    }

    public IWrappedAdapter Wrap(ExecutionContext context, IAdapterResult result)
    {
        ReportUnsupported();
        return null;
    }

    static void ReportUnsupported()
    {
        Diagnostics2.Report(StringTable5.Lookup(-843790932), null);
    }
}
