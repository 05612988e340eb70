#pragma warning disable 109

namespace DraneZo;

using System;

/// <summary>
/// Plain holder of rendering settings. No setter checks or converts its value; each one is stored
/// exactly as given and read back unchanged.
/// </summary>
public sealed class RenderingOptions
{
    /// <summary>
    /// Only SetDirty changes this flag; changing a public property here does not set it.
    /// </summary>
    bool dirty;

    internal bool GetDirty()
    {
        return dirty;
    }

    internal void SetDirty(
        bool value)
    {
        dirty = value;
    }

    /// <summary>
    /// BarcodeOptimization and OptimizeDimensions share this one field, so setting either property
    /// changes what the other returns.
    /// </summary>
    bool optimizeDimensions;

    /// <summary>
    /// Gets or sets the optimization. Use <see cref="OptimizeDimensions"/> instead.
    /// </summary>
    public bool  BarcodeOptimization
    {
        get => optimizeDimensions;
        set => optimizeDimensions = value;
    }

    /// <summary>
    /// Gets or sets the OptimizeDimensions. Optimize page border based on content.
    /// </summary>
    public bool OptimizeDimensions
    {
        get => optimizeDimensions;
        set => optimizeDimensions = value;
    }

    bool systemFontsNativeRendering;

    /// <summary>
    /// Gets or sets the SystemFontsNativeRendering. System.Drawing is used to render symbols
    /// under GDI rendering engine
    /// </summary>
    public bool SystemFontsNativeRendering
    {
        get => systemFontsNativeRendering;
        set => systemFontsNativeRendering = value;
    }

    bool useNewImagingEngine;

    /// <summary>
    /// [Obsolete]
    /// </summary>
    [System.Obsolete("UseNewImagingEngine is deprecated")]
    public bool UseNewImagingEngine
    {
        get => useNewImagingEngine;
        set => useNewImagingEngine = value;
    }

    /// <summary>
    /// Any float is accepted here and in HeightExtraUnits, including zero and negative values.
    /// </summary>
    float widthExtraUnits;

    public float WidthExtraUnits
    {
        get => widthExtraUnits;
        set => widthExtraUnits = value;
    }

    float heightExtraUnits;

    public float HeightExtraUnits
    {
        get => heightExtraUnits;
        set => heightExtraUnits = value;
    }

    bool convertFontsToUnicodeTTF;
    /// <summary>
    /// It provides the ability to convert embedded fonts to TTF format prior to rendering. When the flag is false,
    /// the actual embedded font file (either Type1 or TTF) which is embedded in the PDF will be used for anti-aliasing
    /// rendering.
    /// </summary>
    public bool ConvertFontsToUnicodeTTF
    {
        get => convertFontsToUnicodeTTF;
        set => convertFontsToUnicodeTTF = value;
    }

    bool interpolationHighQuality;
    /// <summary>
    /// Gets or sets the interpolation high quality. Setting this property
    /// to true will increase the quality of the output images but performance might be slower.
    /// </summary>
    public bool InterpolationHighQuality
    {
        get => interpolationHighQuality;
        set => interpolationHighQuality = value;
    }

    bool reserved;

    bool ignoreResourceFontErrors;

    /// <summary>
    /// The setter does not enforce the documented 0, -1 and positive convention. Other negative
    /// values are stored as given.
    /// </summary>
    int maxFontsCacheSize;

    /// <summary>
    /// Gets or sets the maximum size of the fonts cache used in global buffers associated to the RenderingOption object.
    /// </summary>
    /// <value>The maximum size of the fonts cache.<value>0 -- no font cache, -1 -- default value, bigger than zero value gives the maximum number of fonts currently cached.</value></value>
    public int MaxFontsCacheSize
    {
        get => maxFontsCacheSize;
        set => maxFontsCacheSize = value;
    }

    /// <summary>
    /// Same as the fonts cache size: no range check, the value is kept as set.
    /// </summary>
    int maxSymbolsCacheSize;

    /// <summary>
    /// Gets or sets the maximum size of the symbols cache used in global buffers associated to the RenderingOption object.
    /// </summary>
    /// <value>The maximum size of the symbols cache.<value>0 -- no symbols cache, -1 -- default value, bigger than zero value gives the maximum number of symbols currently cached.</value></value>
    public int MaxSymbolsCacheSize
    {
        get => maxSymbolsCacheSize;
        set => maxSymbolsCacheSize = value;
    }

    /// <summary>
    /// Null and empty are stored as is. The fallback described below is not applied by this
    /// property.
    /// </summary>
    string defaultFontName;

    /// <summary>
    /// Gets or sets the name of the default font. Font with this name will be used if font isn't installed or can't be found.
    /// If value is null or empty default font name will be used.
    /// </summary>
    public string DefaultFontName
    {
        get => defaultFontName;
        set => defaultFontName = value;
    }

    /// <summary>
    /// Determines whether font errors in Resource dictionary will be ignored.
    /// </summary>
    /// <value>true/false.</value>
    public bool IgnoreResourceFontErrors
    {
        get => ignoreResourceFontErrors;
        set => ignoreResourceFontErrors = value;
    }

    bool analyzeFonts;

    /// <summary>
    /// This property is designed to analyze PDFs containing fonts that have errors or are not embedded.
    /// </summary>
    /// <value>true/false.</value>
    public bool AnalyzeFonts
    {
        get => analyzeFonts;
        set => analyzeFonts = value;
    }

    /// <summary>
    /// Held by reference and never created by this class, so GetFontCache returns null until
    /// SetFontCache is called.
    /// </summary>
    Dictionaries.FontCache<string, System.Drawing.Font> fontCache;

    internal Dictionaries.FontCache<string, System.Drawing.Font> GetFontCache()
    {
        return fontCache;
    }

    internal void SetFontCache(
        Dictionaries.FontCache<string, System.Drawing.Font> value)
    {
        fontCache = value;
    }

    bool enabled;

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(
        bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Null until SetRenderContext is called; nothing in this class assigns it otherwise.
    /// </summary>
    ContentBuffer2 renderContext;

    internal ContentBuffer2 GetRenderContext()
    {
        return renderContext;
    }

    internal void SetRenderContext(
        ContentBuffer2 value)
    {
        renderContext = value;
    }

    bool useFontHinting;

    /// <summary>
    /// Gets or sets UseFontHinting flag. Setting this property to true will
    /// enable font hinting technique (http://en.wikipedia.org/wiki/Font_hinting).
    /// 
    /// Note: Using Font hinting applies only if native rendering engine is used.
    /// </summary>
    public bool UseFontHinting
    {
        get => useFontHinting;
        set => useFontHinting = value;
    }

    bool scaleImagesToFitPageWidth;

    /// <summary>
    /// Gets or sets ScaleImagesToFitPageWidth flag. Setting this property true will
    /// enable scale all of images to fit page width if they are wider than page
    /// </summary>
    [System.Obsolete("ScaleImagesToFitPageWidth is deprecated.")]
    public bool ScaleImagesToFitPageWidth
    {
        get =>  scaleImagesToFitPageWidth;
        set => scaleImagesToFitPageWidth = value;
    }
}
#pragma warning restore 109
