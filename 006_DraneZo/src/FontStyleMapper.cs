/*
 * Converts in both directions between the style enumeration and System.Drawing.FontStyle through
 * two extension methods. Each direction maps Italic, Bold, Underline and Strikethrough one to one,
 * and anything else, including combined flag values, becomes the regular or normal style.
 */
using System.Drawing.Text;
using Xsc = XfaSearchCriteria;

/// <summary>
/// Maps between style values and <see cref="System.Drawing.FontStyle"/>
/// </summary>
internal static class FontStyleMapper
{
    /// <summary>
    /// Gets the FontStyle for the style value
    /// </summary>
    /// <param name="searchCriteria">The style value.</param>
    /// <returns>associated FontStyle</returns>
    internal static System.Drawing.FontStyle ToFontStyle(this XfaSearchCriteria searchCriteria)
    {
        XfaSearchCriteria criteria = searchCriteria;
        XfaSearchCriteria initialState = criteria;
        // The switch matches single values only, so an unlisted value falls to the default branch.
        switch (initialState)
        {
            case Xsc.Italic:
                {
                    return System.Drawing.FontStyle.Italic;
                }

            case Xsc.Bold:
                {
                    return System.Drawing.FontStyle.Bold;
                }

            case Xsc.Underline:
                {
                    return System.Drawing.FontStyle.Underline;
                }
            case Xsc.Strikethrough:
                {
                    return System.Drawing.FontStyle.Strikeout;
                }

            // Normal and any unlisted value both give Regular.
            case Xsc.Normal:
            default:
                {
                    return System.Drawing.FontStyle.Regular;
                }
        }
    }

    /// <summary>
    /// Gets the style value for the FontStyle
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>associated style value</returns>
    internal static XfaSearchCriteria ToStyleEnum(this System.Drawing.FontStyle value)
    {
        // FontStyle is a flags enum, so a combined value such as Bold | Italic matches no single
        // case and maps to Normal.
        switch (value)
        {
            case System.Drawing.FontStyle.Italic:
                {
                    return Xsc.Italic;
                }

            case System.Drawing.FontStyle.Bold:
                {
                    return Xsc.Bold;
                }

            case System.Drawing.FontStyle.Underline:
                {
                    return Xsc.Underline;
                }
            case System.Drawing.FontStyle.Strikeout:
                {
                    return Xsc.Strikethrough;
                }

            case System.Drawing.FontStyle.Regular:
            // Regular and any combined or unknown value give Normal, so converting Bold | Italic
            // there and back yields Regular.
            default:
                {
                    return Xsc.Normal;
                }
        }
    }
}
