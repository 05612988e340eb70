using System.IO;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Textual;

/// <summary>
/// Represents the result for the conversion from some format to HTML-CSS.
/// </summary>
sealed class HtmlCssContext
{
    /// <summary>
    /// Used only as the identifier of this result; the constructors store it as given and never
    /// check it.
    /// </summary>
    readonly string name; // the base name of the html and css files ...
    readonly MemoryStream htmlStream; // stream with the resulting html
    readonly List<IImageResource> imageResources; // images collected during the conversion
    readonly List<FontResourceBase> fontResources; // fonts collected during the conversion
    readonly List<CssText> customCssResources; // custom css resources
    readonly MergeSettings conversionInfo;


    /// <summary>
    /// Initializes a new instance of the <see cref="T:HtmlCssContext"/> class.
    /// </summary>
    /// <param name="name">The base name of the HTML and CSS files. The name may not be <c>null</c>.</param>
    /// <param name="conversionInfo">The merge settings or <c>null</c>.</param>
    internal HtmlCssContext(string name, MergeSettings conversionInfo) : this(name)
    {
        // Runs after the chained constructor, so it replaces the prohibit-mode default, even with
        // null.
        this.conversionInfo = conversionInfo;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:HtmlCssContext"/> class.
    /// </summary>
    /// <param name="name">The base name of the HTML and CSS files. The name may not be <c>null</c>.</param>
    internal HtmlCssContext(string name)
    {
        this.name = name;

        this.htmlStream = new MemoryStream();
        this.imageResources = new List<IImageResource>();
        this.fontResources = new List<FontResourceBase>();
        this.customCssResources = new List<CssText>();
        // Without explicit settings, merging is prohibited.
        this.conversionInfo = new MergeSettings(MergeSettings.MergeMode.Prohibit);
    }


    internal string GetSource()
    {
        return this.name;
    }

    internal MergeSettings GetPolicy()
    {
        return this.conversionInfo;
    }

    internal MemoryStream GetContentStream()
    {
        return this.htmlStream;
    }

    private StreamReader sr;
    string resHtml;

    /// <summary>
    /// Decodes the stream once and caches it; an empty cached string counts as not cached, so it
    /// reads again.
    /// </summary>
    internal string ReadText()
    {
        if (!string.IsNullOrEmpty(resHtml))
        {
            return resHtml;
        }
        // Rewind first, because writers leave the position at the end and ReadToEnd would then
        // return nothing.
        this.htmlStream.Position = 0;

        // The reader is kept in a field and not disposed, so the html stream stays open for later
        // use.
        sr = new StreamReader(this.htmlStream);
        resHtml = sr.ReadToEnd();
        return resHtml;
    }

    internal string GetCachedText()
    {
        return this.resHtml;
    }

    /// <summary>
    /// Replaces the cache that ReadText returns, so edited html wins over the stream contents.
    /// </summary>
    internal void SetCachedText(string val)
    {
        this.resHtml = val;
    }

    internal List<IImageResource> GetImages()
    {
        return this.imageResources;
    }

    internal List<FontResourceBase> GetFonts()
    {
        return this.fontResources;
    }

    internal List<CssText> GetCssTexts()
    {
        return this.customCssResources;
    }
}
