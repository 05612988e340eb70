/*
 * Supplies its ColorSpecifier base with a prefix string fetched from StringDecoder2.
 */
using System.Text;

internal sealed class FallbackFontName : ColorSpecifier
{
    protected override string GetColorPrefix()
    {
        return StringDecoder2.GetString(1580692319);
    }
}
