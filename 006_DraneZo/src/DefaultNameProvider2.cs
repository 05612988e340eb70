/*
 * Overrides GetFormatName to return a fixed string from StringDecoder2.
 */
using System.Text;

internal sealed class DefaultNameProvider2 : LocalizedTextBase
{
    protected override string GetFormatName()
    {
        return StringDecoder2.GetString(1580658543);
    }
}
