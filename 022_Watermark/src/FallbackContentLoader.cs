/*
 * Tries this loader's own LoadContentCore first and, when that throws, asks the subclass's
 * ShouldFallback whether the error lets the fallback loader from the constructor try instead.
 * Errors that ShouldFallback rejects are rethrown unchanged. If an error is accepted but no
 * fallback was given, an UnsupportedFileTypeException is logged through the settings and thrown.
 */
using System;
using GalnoRas.Watermark;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Options;

/// <summary>
/// Content loader that hands loading over to another loader when its own loading fails.
/// </summary>
internal abstract class FallbackContentLoader<T0> : ContentLoader<T0> where T0 : Content
{
    /// <summary>
    /// Set only by the constructor and may be null, in which case a fallback-eligible error ends in
    /// UnsupportedFileTypeException.
    /// </summary>
    private IContentLoader fallbackLoader;

    /// <summary>
    /// Decides whether a loading error lets the fallback loader try.
    /// </summary>
    protected abstract bool ShouldFallback(Exception exception);

    internal FallbackContentLoader(IContentLoader loader)
    {
        SetHandler(loader);
    }

    protected IContentLoader GetHandler()
    {
        return fallbackLoader;
    }

    private void SetHandler(IContentLoader loader)
    {
        fallbackLoader = loader;
    }

    public override Content LoadContent(LoadOptions loadOptions, WatermarkerSettings settings)
    {
        try
        {
            return LoadContentCore(loadOptions, settings);
        }
        catch (Exception ex)
        {
            if (!ShouldFallback(ex))
            {
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }

            if (GetHandler() == null)
            {
                UnsupportedFileTypeException exception = new UnsupportedFileTypeException();
                settings.LogError(exception, StringLookup.GetString(1145187421), Array.Empty<object>());
                throw exception;
            }

            return LoadWithFallback(loadOptions, settings);
        }
    }

    private Content LoadWithFallback(LoadOptions loadOptions, WatermarkerSettings settings)
    {
        // Passes this loader's GetDisposer() result to the fallback through SaveContent before the
        // fallback loads.
        GetHandler().SaveContent(GetDisposer());
        return GetHandler().LoadContent(loadOptions, settings);
    }
}
