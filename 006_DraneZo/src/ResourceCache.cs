/*
 * Caches one IPipelineStep per host and font pair so repeated OpenSession calls reuse the step
 * that DecoratorFactory built the first time. A null result is not stored, so creation is tried
 * again on the next call for that pair.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceCache : IFontSession, IDisposable
{
    /// <summary>
    /// Keys are matched when both the host and the font compare equal by their own Equals.
    /// </summary>
    private Dictionary<KeyValuePair<IFontHost, OpenTypeFont>, IPipelineStep> sessions = new Dictionary<KeyValuePair<IFontHost, OpenTypeFont>, IPipelineStep>();

    public void Dispose()
    {
        sessions.Clear();
        // After Dispose the map is null, so OpenSession must not be called again on this instance.
        sessions = null;
    }

    public IPipelineStep OpenSession(IFontHost host, OpenTypeFont font)
    {
        KeyValuePair<IFontHost, OpenTypeFont> key = new KeyValuePair<IFontHost, OpenTypeFont>(host, font);
        if (sessions.ContainsKey(key))
        {
            return sessions[key];
        }

        IPipelineStep step = DecoratorFactory.CreateDecorator(host, font);
        if (step != null)
        {
            sessions[key] = step;
        }
        return step;
    }
}
