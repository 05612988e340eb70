/*
 * Holds mutable serialization settings behind ISerializationOptions: flags and texts for prefix,
 * suffix, separator and terminator, an OutputMode, outer and inner quote types, a TextCase, and
 * compact and minify flags. A new instance uses a double outer quote and a single inner quote,
 * with everything else at type defaults. CreateAllEnabled turns on the four flags and Extended
 * mode. Copy, also reached through ICloneable.Clone, builds a separate instance with every setting
 * carried over, so a copy can be changed without altering the source.
 */
using System;

using GalnoRas.Editor.HtmlCss.Serialization;

#pragma warning disable SA1600
#pragma warning disable SA1311

/// <summary>
/// Every setting is a plain field behind a Get or Is method and a Set method; no value is
/// validated, so the texts may stay null.
/// </summary>
internal sealed class FormatOptions : ISerializationOptions, ICloneable
{
    private bool prefixEnabled;
    private string prefixText;

    private bool suffixEnabled;
    private string suffixText;

    private bool separatorEnabled;
    private string separatorText;

    private bool terminatorEnabled;
    private string terminatorText;

    private OutputMode mode;

    private QuoteType outerQuote;
    private QuoteType innerQuote;

    /// <summary>
    /// Holds the TextCase that GetWriter and SetWriter read and write.
    /// </summary>
    private TextCase writer;

    private bool compact;
    private bool minify;

    /// <summary>
    /// Only the quote types are set here; the texts start null, the flags false and the mode at its
    /// enum default.
    /// </summary>
    internal FormatOptions()
    {
        this.SetOuterQuote(GalnoRas.Editor.HtmlCss.Serialization.QuoteType.DoubleQuote);
        this.SetInnerQuote(GalnoRas.Editor.HtmlCss.Serialization.QuoteType.SingleQuote);
    }

    /// <summary>
    /// Enables the four flags and Extended mode but sets no texts, so each text stays null until it
    /// is set.
    /// </summary>
    internal static FormatOptions CreateAllEnabled()
    {
        var response = new FormatOptions();

        response.SetPrefixEnabled(true);
        response.SetSuffixEnabled(true);
        response.SetTerminatorEnabled(true);
        response.SetSeparatorEnabled(true);
        response.SetMode(OutputMode.Extended);

        return response;
    }

    #region Implementation of ISerializationOptions

    public bool IsPrefixEnabled()
    {
        return this.prefixEnabled;
    }

    public void SetPrefixEnabled(bool value)
    {
        this.prefixEnabled = value;
    }

    public string GetPrefixText()
    {
        return this.prefixText;
    }

    public void SetPrefixText(string value)
    {
        this.prefixText = value;
    }

    public bool IsSuffixEnabled()
    {
        return this.suffixEnabled;
    }

    public void SetSuffixEnabled(bool value)
    {
        this.suffixEnabled = value;
    }

    public string GetSuffixText()
    {
        return this.suffixText;
    }

    public void SetSuffixText(string value)
    {
        this.suffixText = value;
    }

    public bool IsSeparatorEnabled()
    {
        return this.separatorEnabled;
    }

    public void SetSeparatorEnabled(bool value)
    {
        this.separatorEnabled = value;
    }

    public string GetSeparatorText()
    {
        return this.separatorText;
    }

    public void SetSeparatorText(string value)
    {
        this.separatorText = value;
    }

    public bool IsTerminatorEnabled()
    {
        return this.terminatorEnabled;
    }

    public void SetTerminatorEnabled(bool value)
    {
        this.terminatorEnabled = value;
    }

    public string GetTerminatorText()
    {
        return this.terminatorText;
    }

    public void SetTerminatorText(string value)
    {
        this.terminatorText = value;
    }

    public OutputMode GetMode()
    {
        return this.mode;
    }

    public void SetMode(OutputMode value)
    {
        this.mode = value;
    }

    public QuoteType GetOuterQuote()
    {
        return this.outerQuote;
    }

    public void SetOuterQuote(QuoteType value)
    {
        this.outerQuote = value;
    }

    public QuoteType GetInnerQuote()
    {
        return this.innerQuote;
    }

    public void SetInnerQuote(QuoteType value)
    {
        this.innerQuote = value;
    }

    public TextCase GetWriter()
    {
        return this.writer;
    }

    public void SetWriter(TextCase value)
    {
        this.writer = value;
    }

    /// <summary>
    /// Returns the compact field that SetCompact writes; there is no separate pretty-print field.
    /// </summary>
    public bool IsPrettyPrint()
    {
        return this.compact;
    }

    public void SetCompact(bool value)
    {
        this.compact = value;
    }

    public bool IsMinified()
    {
        return this.minify;
    }

    public void SetMinify(bool value)
    {
        this.minify = value;
    }

    #endregion

    /// <summary>
    /// Copies all fourteen fields one by one, so a new field must be added here or copies will lose
    /// it. Strings are immutable, so sharing them does not link the two instances.
    /// </summary>
    public FormatOptions Copy()
    {
        FormatOptions response = new FormatOptions();
        response.SetSuffixEnabled(this.IsSuffixEnabled());
        response.SetPrefixEnabled(this.IsPrefixEnabled());
        response.SetPrefixText(this.GetPrefixText());

        response.SetSeparatorEnabled(this.IsSeparatorEnabled());
        response.SetSuffixText(this.GetSuffixText());

        response.SetTerminatorEnabled(this.IsTerminatorEnabled());
        response.SetMode(this.GetMode());
        response.SetInnerQuote(this.GetInnerQuote());

        response.SetSeparatorText(this.GetSeparatorText());
        response.SetTerminatorText(this.GetTerminatorText());

        response.SetOuterQuote(this.GetOuterQuote());
        response.SetWriter(this.GetWriter());

        response.SetCompact(this.IsPrettyPrint());
        response.SetMinify(this.IsMinified());
        return response;
    }

    /// <summary>
    /// The explicit implementation keeps the typed Copy as the public path, and this method returns
    /// the same result as an object.
    /// </summary>
    object ICloneable.Clone()
    {
        return Copy();
    }
}
