using System.Runtime.InteropServices;

/// <summary>Represents a SVG animation element.</summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimationElement")]
[Scope(ElementKind.Svg)]
internal class AnimationElement : SvgElement, ISvgConditional
{
    private StringListHandler requiredFeatures;
    private StringListHandler requiredExtensions;
    private StringListHandler systemLanguage;

    /// <summary>
    /// Gets the implicit required features list value for the element, as per SVG 1.1. This is currently not supported.
    /// </summary>
    public SvgStringList RequiredFeatures
    {
        get
        {
            // The list handler is created on first access only.
            if (this.requiredFeatures == null)
                this.requiredFeatures = new StringListHandler((SvgElement)this, StringDecoder2.GetString(1580386483));
            return this.requiredFeatures.GetTypedValue();
        }
    }

    /// <summary>
    /// Gets the implicit required extensions list value for the element, as per SVG 1.1. This is currently not supported.
    /// </summary>
    public SvgStringList RequiredExtensions
    {
        get
        {
            if (this.requiredExtensions == null)
                this.requiredExtensions = new StringListHandler((SvgElement)this, StringDecoder2.GetString(1580387160));
            return this.requiredExtensions.GetTypedValue();
        }
    }

    /// <summary>
    /// Gets the implicit system language list value for the element, as per SVG 1.1. This is currently not supported.
    /// It might be a custom attribute.
    /// </summary>
    public SvgStringList SystemLanguage
    {
        get
        {
            if (this.systemLanguage == null)
                this.systemLanguage = new StringListHandler((SvgElement)this, StringDecoder2.GetString(1580387171), StringListHandler.ListDelimiter.Comma);
            return this.systemLanguage.GetTypedValue();
        }
    }

    /// <summary>
    /// Method to manually start (or restart) the animation. If the animation is currently playing,
    /// calling this method will cause animation to restart; if the animation is currently paused, calling this
    /// method will (re)-start the animation.
    /// </summary>
    [Tag("beginElement")]
    internal void BeginElement() => this.BeginElementAt(0.0f);

    /// <summary>
    /// Method to manually start (or restart) the animation. If the animation is currently playing,
    /// calling this method will cause animation to restart; if the animation is currently paused, calling this
    /// method will (re)-start the animation.
    /// </summary>
    [Tag("beginElementAt")]
    internal void BeginElementAt(float offset)
    {
    }

    /// <summary>
    /// Method to manually end the animation. Calling this method on an animation takes it into a frozen state.
    /// </summary>
    [Tag("endElement")]
    internal void EndElement() => this.EndElementAt(0.0f);

    /// <summary>
    /// Method to manually end the animation. Calling this method on an animation takes it into a frozen state.
    /// </summary>
    [Tag("endElementAt")]
    internal void EndElementAt(float offset)
    {
    }

    /// <summary>
    /// Gets the element that will be animated. The get is only supported for SMIL animation element
    /// in outline tree.
    /// </summary>
    [Tag("targetElement")]
    public SvgElement TargetElement
    {
        get
        {
            // The first attribute is tried first; the second is used only when the first is
            // absent.
            string str = this.GetAttribute(StringDecoder2.GetString(1580670134)) ?? this.GetAttribute(StringDecoder2.GetString(1580336679));
            if (str == null)
                return this.ParentNode as SvgElement;
            Url url = new Url(str, this.OwnerDocument.BaseURI);
            // A reference with no fragment has no target and yields null.
            if (url.Hash == string.Empty)
                return (SvgElement)null;
            // The target is looked up only when the URL resolves to this same document; the
            // leading '#' is stripped and the rest is used as a selector.
            return Url.UrlExtensions.AreEquivalent(DomDocument.DocumentAccessors.GetResolver(this.OwnerDocument), url, true) ? this.OwnerDocument.QuerySelector(url.Hash.Substring(1)) as SvgElement : (SvgElement)null;
        }
    }

    /// <summary>
    /// Returns the single begin time, in seconds, as a float.
    /// </summary>
    /// <remarks>
    /// Returns 0 in this implementation.
    /// </remarks>
    [Tag("getStartTime")]
    internal float GetStartTime() => 0.0f;

    /// <summary>
    /// Gets the current time, in seconds, as a float.
    /// </summary>
    /// <remarks>
    /// Returns 0 in this implementation.
    /// </remarks>
    [Tag("getCurrentTime")]
    internal float GetCurrentTime() => 0.0f;

    /// <summary>
    /// Returns the <em>simple duration</em> in seconds. If it is indefinite, then FLOAT_MAX should be returned.
    /// </summary>
    /// <remarks>
    /// Returns 0 in this implementation.
    /// </remarks>
    [Tag("getSimpleDuration")]
    internal float GetSimpleDuration() => 0.0f;
}
