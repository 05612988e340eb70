/// <summary>ICC color element for SVG images.</summary>
[ScriptableAttribute]
[TagAttribute("SVGICCColor")]
internal sealed class IccColor : FlaggedDisposable
{
    private string colorProfile;
    /// <summary>
    /// The field is readonly and Colors has only a getter, so callers change the list's contents
    /// rather than replace the list.
    /// </summary>
    private readonly SvgNumberList colors;

    internal IccColor(string colorProfile, SvgNumberList colors)
    {
        this.colorProfile = colorProfile;
        this.colors = colors;
    }

    /// <summary>
    /// Name of the associated ICC profile.
    /// </summary>
    [TagAttribute("colorProfile")]
    internal string ColorProfile
    {
        get
        {
            return this.colorProfile;
        }

        set
        {
            // When IsShared() reports true, ThrowHelper.ThrowError7 is called before the field or
            // any notification changes.
            if (IsShared())
                ThrowHelper.ThrowError7();

            this.colorProfile = value;
            ObservableModel.ObservableExtensions.RaisePropertyChanged(this, StringDecoder2.GetString(1580336656));
        }
    }

    [TagAttribute("colors")]
    internal SvgNumberList Colors
    {
        get
        {
            return this.colors;
        }
    }

    /// <summary>
    /// The copy gets the same profile string and whatever colors.CreateInstance returns, rather
    /// than the colors field itself.
    /// </summary>
    internal override object CreateInstance() => new IccColor(this.colorProfile, (SvgNumberList)this.colors.CreateInstance());
}
