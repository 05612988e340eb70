/*
 * Renders an Element5 as one string: a looked-up prefix, ezcz, a second fragment, then ezcy, ezcx
 * and ezcw formatted with one format string and GraphicsUtilities.DefaultCulture, comma-separated,
 * closed by a brace.
 */
using System.Text;

internal sealed class ColorFormatter
{
    #region Public Utility Methods
    public string FormatColor(Element5 element) => new StringBuilder(StringTable5.Lookup(-844752723)).Append(element.ezcz()).Append(StringTable5.Lookup(-844752711))
        .Append(element.ezcy().ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(',')
        .Append(element.ezcx().ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(',')
        .Append(element.ezcw().ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append('}').ToString();

    #endregion
}
