/// <summary>
/// Maps a source name, stored with a ReportElement at construction, to a resolved name drawn from a
/// small fixed set of decoded constants. Resolve normally folds the lowercased name onto one of
/// four outputs. One special source name instead reads an attribute from the element's context.
/// ResolveAlias is a static, case-sensitive variant that works on the alias argument.
/// </summary>
internal sealed class FontNameMapper : ModelBase
{
    // Constructors
    public FontNameMapper(string name, ReportElement element)
    {
        this.sourceName = name;
        this.target = element;
        this.isActive = true;
    }

    #region Fields
    /// <summary>
    /// Fallback for ResolveAlias when the alias matches none of its six constants; Resolve has its
    /// own separate fallback.
    /// </summary>
    private static string defaultName = StringDecoder2.GetString(1580580566);
    #endregion

    public static string ResolveAlias(string name, string alias)
    {
        // Compared with ==, so case matters here, unlike in Resolve. Four inputs map to themselves
        // and two are folded onto other outputs; each check runs only when the earlier ones
        // failed.
        string theString = alias; if (theString == StringDecoder2.GetString(1580718322)) { return StringDecoder2.GetString(1580718322); }
        theString = alias; if (theString == StringDecoder2.GetString(1580725851)) { return StringDecoder2.GetString(1580725851); }
        theString = alias; if (theString == StringDecoder2.GetString(1580719903)) { return StringDecoder2.GetString(1580719903); }
        theString = alias; if (theString == StringDecoder2.GetString(1580718625)) { return StringDecoder2.GetString(1580725851); }
        theString = alias; if (theString == StringDecoder2.GetString(1580668665)) { return StringDecoder2.GetString(1580719903); }
        theString = alias; if (theString == StringDecoder2.GetString(1580700866)) { return StringDecoder2.GetString(1580700866); }
        return defaultName;
    }

    public override void Resolve()
    {
        // Preset before branching; both the special-name branch and the chain below overwrite it.
        this.resolvedName = StringDecoder2.GetString(1580718625);

        // An exact, case-sensitive match on the original name, checked before lowercasing. The
        // attribute value from the element context becomes the result, and the mapping chain is
        // skipped.
        if (this.sourceName.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.resolvedName = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580724533));
            return;
        }

        // The chain compares the lowercased name, so mixed-case input reaches the same branches.
        // Eight names are recognised, several fold onto a shared output, and any other name gets
        // the same constant as the second branch.
        string theString = this.sourceName.ToLower();
        if (theString == StringDecoder2.GetString(1580718322))
        {
            this.resolvedName = StringDecoder2.GetString(1580718322);
        }
        else if (theString == StringDecoder2.GetString(1580725851))
        {
            this.resolvedName = StringDecoder2.GetString(1580725851);
        }
        else if (theString == StringDecoder2.GetString(1580719903))
        {
            this.resolvedName = StringDecoder2.GetString(1580719903);
        }
        else if (theString == StringDecoder2.GetString(1580718625))
        {
            this.resolvedName = StringDecoder2.GetString(1580725851);
        }
        else if (theString == StringDecoder2.GetString(1580668665))
        {
            this.resolvedName = StringDecoder2.GetString(1580719903);
        }
        else if (theString == StringDecoder2.GetString(1580692577))
        {
            this.resolvedName = StringDecoder2.GetString(1580725851);
        }
        else if (theString == StringDecoder2.GetString(1580692508))
        {
            this.resolvedName = StringDecoder2.GetString(1580719903);
        }
        else if (theString == StringDecoder2.GetString(1580700866))
        {
            this.resolvedName = StringDecoder2.GetString(1580700866);
        }
        else
        {
            this.resolvedName = StringDecoder2.GetString(1580725851);
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement newConfig)
    {
    }
}
