/*
 * WindowsEnvironment works out once, in its static constructor, whether the process runs on
 * Windows NT 6.0 or later. Only in that case does it also run a session compatibility check, and
 * it caches both answers in read-only fields. WebConversionProvider is a pipeline that takes CHM,
 * HTM, HTML, MHTML and MHT and outputs the same web types without CHM.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal static class WindowsEnvironment
{
    private static readonly bool isModernWindows;

    private static readonly bool hasTextRenderingSupport;

    static WindowsEnvironment()
    {
        var os = System.Environment.OSVersion;
        isModernWindows = os.Platform == System.PlatformID.Win32NT && os.Version >= new System.Version(6, 0);
        // On older or non-NT systems the field keeps its default of false, so IsSessionCompatible
        // reports false there.
        if (IsModernWindows())
        {
            try
            {
                hasTextRenderingSupport = CheckSessionCompatibility(os);
            }
            catch
            {
                // Any exception from the check counts as incompatible, instead of escaping the
                // static constructor and making the whole type unusable.
                hasTextRenderingSupport = false;
            }
        }
    }

    public static bool IsModernWindows()
    {
        return isModernWindows;
    }

    public static bool IsSessionCompatible()
    {
        return hasTextRenderingSupport;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool CheckSessionCompatibility(System.OperatingSystem os)
    {
        // Only NT below 6.2.9200 running in session 0 fails: 6.1 in session 0 gives false, while
        // 6.1 in session 1, or 6.2.9200 in session 0, gives true.
        if (os.Platform == System.PlatformID.Win32NT
            && os.Version < new System.Version(6, 2, 9200)
            && System.Diagnostics.Process.GetCurrentProcess().SessionId == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}

internal sealed partial class WebConversionProvider : ConversionPipeline2
{
    public WebConversionProvider(ConverterSettings settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        new FileType[]
        {
            WebFileType.Chm, WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht
        },
        new FileType[]
        {
            WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht
        });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new WebSourceIterator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new WebStepIterator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ColumnProvider.EnumerateSettings(GetSettings());
    }
}
