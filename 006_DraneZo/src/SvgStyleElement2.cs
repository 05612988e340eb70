/*
 * Exposes a style element's type, media and title attributes as properties, and its stylesheet
 * through a private descriptor. Each getter returns the attribute when it is present and a fixed
 * default otherwise; the title defaults to an empty string. Each setter first calls
 * ThrowHelper.ThrowError7 when HasEnabledFeature reports true, then writes the attribute. The
 * nested HostAccessor hands the descriptor to other code in the assembly.
 */
using DraneZo.Text;
using System;

/// <summary>
/// Represents SVG 'style' element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGStyleElement")]
[Scope(ElementKind.Element)]
internal sealed class SvgStyleElement2 : SvgElement, ISheetReference
{
    private readonly ResolvedDescriptor descriptor;

    /// <summary>
    /// Gets or sets content type.
    /// </summary>
    [Tag("type")]
    public string Type
    {
        get
        {
            // HasAttribute is checked first, so an absent attribute yields the default instead of
            // whatever GetAttribute returns for it.
            if (HasAttribute(StringDecoder2.GetString(1580698809)))
            {
                return GetAttribute(StringDecoder2.GetString(1580698809));
            }
            return StringDecoder2.GetString(1580698802);
        }
        set
        {
            if (HasEnabledFeature())
            {
                ThrowHelper.ThrowError7();
            }
            SetAttribute(StringDecoder2.GetString(1580698809), value);
        }
    }

    /// <summary>
    /// Gets or sets target for style.
    /// </summary>
    [Tag("media")]
    public string Media
    {
        get
        {
            if (HasAttribute(StringDecoder2.GetString(1580438140)))
            {
                return GetAttribute(StringDecoder2.GetString(1580438140));
            }
            return StringDecoder2.GetString(1580467970);
        }
        set
        {
            if (HasEnabledFeature())
            {
                ThrowHelper.ThrowError7();
            }
            SetAttribute(StringDecoder2.GetString(1580438140), value);
        }
    }

    /// <summary>
    /// Gets or sets advisory title.
    /// </summary>
    [Tag("title")]
    public string Title
    {
        get
        {
            if (HasAttribute(StringDecoder2.GetString(1580717654)))
            {
                return GetAttribute(StringDecoder2.GetString(1580717654));
            }
            return string.Empty;
        }
        set
        {
            if (HasEnabledFeature())
            {
                ThrowHelper.ThrowError7();
            }
            SetAttribute(StringDecoder2.GetString(1580717654), value);
        }
    }

    /// <summary>
    /// Gets stylesheet related to this element.
    /// </summary>
    public chy Sheet
    {
        get
        {
            // The sheet is fetched from the descriptor on every read; this element caches nothing.
            ResolvedResource sheet = this.descriptor.__nb2264d41d662a590f7f1e4c5();
            return sheet;
        }
    }

    /// <summary>
    /// Gives code outside the element read access to the private descriptor without adding a public
    /// member.
    /// </summary>
    internal static class HostAccessor
    {
        public static ResolvedDescriptor GetHost(SvgStyleElement2 element)
        {
            return element.descriptor;
        }
    }
}
